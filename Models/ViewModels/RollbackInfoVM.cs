/*
 * Carries one file's rollback result and error type, plus a display label for that type.
 */
using Models.Enums;

namespace Models.ViewModels
{
    public class RollbackInfoVM
    {
        public string FileName { get; set; }
        public ErrTypeEnum ErrType { get; set; }

        public string ErrTypeString 
        { 
            get
            {
                // FileNotFound, FileModified and FileRedundancy share values with NoExist, Modify
                // and Add, so they get the same labels; any other value returns empty.
                switch (ErrType)
                {
                    case ErrTypeEnum.NoExist:
                        return "被刪除";
                    case ErrTypeEnum.Modify:
                        return "被異動";
                    case ErrTypeEnum.Add:
                        return "被新增";
                    default:
                        return string.Empty;
                }
            }
        }

        public bool Success { get; set; }
        public string FailedMessage { get; set; }
    }
}
