namespace IService
{
    /// <summary>
    /// 服務共同介面
    /// </summary>
    public interface IBaseService
    {
    }
}
