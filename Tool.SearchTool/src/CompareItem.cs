/*
 * Holds the code, name, specification and unit of a material entity. These are the four values
 * ResDataConvert.Check compares against project materials and equipment.
 */
using Model.ProjectModel;

namespace Tool.SearchTool
{
    /// <summary>
    /// 工料机比较
    /// </summary>
    public class CompareItem
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public string Spec { get; set; }

        public string Unit { get; set; }

        public CompareItem(MaterialEntity material)
        {
            // With a null material, all four properties stay null.
            if (null != material)
            {
                Code = material.Code;
                Name = material.Name;
                Spec = material.Specification;
                Unit = material.Unit;
            }
        }
    }
}
