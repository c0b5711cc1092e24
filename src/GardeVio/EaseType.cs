namespace GardeVio
{
    /// <summary>
    /// The ease that scripts pass to SC_LuaTween; each name is DOTween's ease of the same name.
    /// </summary>
    public enum EaseType
    {
        Linear,
    }
}
