namespace Models.Enums
{
    /// <summary>
    /// 錯誤類型列挙類型
    /// </summary>
    public enum ErrTypeEnum : short
    {
        /// <summary>
        /// 檔案不存在
        /// </summary>
        NoExist = 1,
        /// <summary>
        /// 檔案被修改
        /// </summary>
        Modify,
        /// <summary>
        /// 檔案新增
        /// </summary>
        Add,
        /// <summary>
        /// 檔案不存在，同 NoExist
        /// </summary>
        FileNotFound = NoExist,
        /// <summary>
        /// 檔案異動，同 Modify
        /// </summary>
        FileModified = Modify,
        /// <summary>
        /// 檔案多增，同 Add
        /// </summary>
        FileRedundancy = Add
    }
}
