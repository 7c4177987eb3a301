/*
 * Root of the quantity tree, tagged with a design GUID; loading it starts the asynchronous child
 * load of each direct child, and cloning delegates to CloneFields.
 */
namespace Model.ResourceModel
{
    /// <summary>
    ///  预算细目清单树的根节点
    /// </summary>

    public class ResQuantityRoot : ResQuantityBaseEntity
    {
        public ResQuantityRoot(string designGuid)
        {
            StorageGuid = designGuid;
        }

        protected override void LoadAllChildren()
        {
            foreach(var child in this.Children)
                child.LoadChildrenAsyn();
        }

        public override object Clone()
        {
            return CloneFields();
        }
    }
}
