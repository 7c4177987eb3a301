namespace Base.BaseInterface
{
    /// <summary>
    /// 树形结构的命令参数
    /// </summary>
    public class TreeCommandArgument
    {
        public object m_entityData;           // 实体参数

        /// <summary>
        /// With no constructor shown, this readonly field always keeps its default value.
        /// </summary>
        public readonly string m_flag;        // 修改的数据的标记
        
    }
}
