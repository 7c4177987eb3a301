/*
 * Bundles an entity object with an integer and a string; the constructor stores all three, and
 * only the entity stays writable afterwards.
 */
namespace Base.BaseInterface
{
    public class CommandArgument
    {
        //实体数据
        public object m_entityData;
        //列数
        public readonly int m_col;
        //字段
        public readonly string m_flag;

        public CommandArgument(object  entityData, int col,string flag)
        {
            m_entityData = entityData;
            m_col = col;
            m_flag = flag;
        }
    }
}
