/// <summary>
/// The main advert data module; CheckInManager registers under its module name.
/// </summary>
public class CDataMainAdv
{
    public enum RADER_ID_CLASS
    {
        MAINADV_INFO_RADER
    }
}
