/*
 * Holds one node attribute as a public name and value pair.
 */
namespace Data.DataAccess
{
    /// <summary>
    /// 节点的一个属性：名称与值
    /// </summary>
    public class KeyValue
    {
        public string key;
        public string value;
    }
}
