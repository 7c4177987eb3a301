namespace Base.BaseSetting
{
    /// <summary>
    /// 公共存储区: 清单工程量表格的剪贴板
    /// </summary>
    public static class StorageArea
    {
        /// <summary>
        /// 清单工程量表格复制区, 与清单工程量的剪切、复制、粘贴同一存储
        /// </summary>
        public const int TreeGridCopy = DataStorageManage.STORE_BILL_QUANTITY;
    }

    /// <summary>
    /// 公共存储类型
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// 定额工程量(工程量分解结构)
        /// </summary>
        QuantityBreakdownStructure = DataStorageManage.STORE_RATION_QUANTITY
    }
}
