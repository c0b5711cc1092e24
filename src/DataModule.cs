/// <summary>
/// No-op hooks. DataCenter calls init on creation, release on removal, and clear on account switch.
/// </summary>
public class DataModule
{
    /// <summary>
    /// 初始化函数
    /// </summary>
    public virtual bool init()
    {
        return true;
    }

    /// <summary>
    /// 释放函数
    /// </summary>
    public virtual void release()
    {
    }

    public virtual void clear()
    {
        
    }
}
