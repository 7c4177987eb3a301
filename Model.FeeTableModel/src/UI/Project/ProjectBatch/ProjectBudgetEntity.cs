/*
 * Holds a tree of budget items. Each item is tagged with a BudgetFeeType given at construction and
 * carries a name, code, total price, path and remark. Clone deep-copies a whole subtree.
 */
namespace UI.Project.ProjectBatch
{
    using Base.BaseData;
    using System;
    using System.Runtime.CompilerServices;

    public class ProjectBudgetEntity : DataTreeBase<ProjectBudgetEntity>, ICloneable
    {
        private BudgetFeeType m_type;
        private string name;
        private string code;
        private decimal totalPrice;
        private string path;
        private string remark;

        /// <summary>
        /// With no parameterless constructor, every item is created with an explicit type.
        /// </summary>
        public ProjectBudgetEntity(BudgetFeeType type)
        {
            this.m_type = type;
        }

        /// <summary>
        /// MemberwiseClone copies the fields, then the copy gets a fresh Children list. Each child
        /// is cloned recursively, has its Parent pointed at the copy, and is added to the list
        /// directly. As a result, no node below the copied root refers back to the original tree.
        /// </summary>
        public object Clone()
        {
            ProjectBudgetEntity entity = base.MemberwiseClone() as ProjectBudgetEntity;
            entity.Type = this.Type;
            entity.Children = new DataList<ProjectBudgetEntity>();
            foreach (ProjectBudgetEntity entity2 in base.Children)
            {
                ProjectBudgetEntity item = entity2.Clone() as ProjectBudgetEntity;
                item.Parent = entity;
                entity.Children.Add(item);
            }
            return entity;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public decimal TotalPrice
        {
            get
            {
                return this.totalPrice;
            }
            set
            {
                this.totalPrice = value;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.remark;
            }
            set
            {
                this.remark = value;
            }
        }

        public BudgetFeeType Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }
    }
}
