/*
 * Records one property change on a project entity as an undoable command. Redo applies the new
 * value and Undo the old one through an IChangeValueOperation, keyed by the entity and a flag
 * string. Around that call both methods run matching follow-up work chosen by entity type and
 * flag, such as refreshing ration tags or recomputing earthwork statistics. A few values are
 * captured during Redo and put back during Undo, so Undo is only meaningful after Redo has run.
 */
using System.Reflection;
using Base.BaseInterface;
using Base.BaseSetting;
using Business.CalculateQuantity;
using Model.ProjectModel;

namespace Business.Command
{
    public class ChangeValueCommand : ICommand
    {
        private IChangeValueOperation m_operation;
        private object m_newValue;
        private object m_oldValue;
        private object m_entity;
        private string m_flag;
        /// <summary>
        /// Ration tag saved by Redo before it appends 换 for an LSM Amount change; Undo writes it
        /// back.
        /// </summary>
        private string m_LsmTag = "";

        /// <summary>
        /// UllageRate of a MaterialEntity, saved by Redo before a TransportType change and written
        /// back by Undo before the old value is applied.
        /// </summary>
        private decimal m_materialUllage = 0;

        public ChangeValueCommand(IChangeValueOperation operation, object entity, string flag, object oldValue,
            object newValue)
        {
            m_operation = operation;
            m_newValue = newValue;
            m_flag = flag;
            m_entity = entity;
            m_oldValue = oldValue;
        }

        #region ICommand 成员

        /// <summary>
        /// 撤销
        /// </summary>
        /// <returns></returns>
        public bool Undo()
        {
            if ((m_entity is MaterialEntity && m_flag == "TransportType"))
            {
                // Set by reflection on a public field of this name if the operation's type has
                // one; Undo sets it false and Redo sets it true.
                FieldInfo camInfo = m_operation.GetType().GetField("IsRefreshTransportType");
                if (camInfo != null)
                {
                    camInfo.SetValue(m_operation, false);
                }

                (m_entity as MaterialEntity).UllageRate = m_materialUllage;
            }

            bool flag = m_operation.ChangeValue(m_entity, m_flag, m_oldValue);

            // These follow-up steps mirror Redo's: ration tags are recomputed for rations, the LSM
            // parent's saved tag is restored, and earthwork totals are refreshed for EarthWorkList
            // edits.
            if (m_entity is RationEntity)
            {
                // 主商在强换之后将标记修改
                QuantityEditCommon.SetRationTag(m_entity as RationEntity);
            }
            else if (m_entity is LSMEntity && m_flag == "Amount")
            {
                var ration = (m_entity as LSMEntity).RationParent;
                ration.RationTag = m_LsmTag;
            }
            else if (m_entity is BillEntity && m_flag == "EarthWorkList")
            {
                QuantityEditCommon.StatEarthWork(m_entity as BillEntity);
            }
            else if ((m_entity is CombinationEntity ||
                      (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.EarthSelfProcess) &&
                       (m_entity is MaterialEntity || m_entity is EquipmentEntity))) && m_flag == "EarthWorkList")
            {
                // Applies to combination entities, and to materials or equipment when the
                // EarthSelfProcess feature is on. These recompute the project's earthwork rations
                // and then the area set of its earthwork catalog.
                QuantityEditCommon.BatchStatEarthWorkRation((m_entity as QuantityBaseEntity).Project);

                QuantityBaseEntity curQuantity = QuantityEditCommon.GetEarthworkCatalog(
                    (m_entity as QuantityBaseEntity).Project);
                QuantityEditCommon.StatAreaSet(curQuantity as CatalogEntity);
            }

            return flag;
        }

        /// <summary>
        /// 重做
        /// </summary>
        /// <returns></returns>
        public bool Redo()
        {
            if (m_entity is MaterialEntity && m_flag == "TransportType")
            {
                FieldInfo camInfo = m_operation.GetType().GetField("IsRefreshTransportType");
                if (camInfo != null)
                {
                    camInfo.SetValue(m_operation, true);
                }

                // Captured before the new transport type is applied, so that Undo can restore it.
                m_materialUllage = (m_entity as MaterialEntity).UllageRate;
            }

            bool flag = m_operation.ChangeValue(m_entity, m_flag, m_newValue);

            if (m_entity is RationEntity)
            {
                // 主商在强换之后将标记修改
                QuantityEditCommon.SetRationTag(m_entity as RationEntity);
            }
            else if (m_entity is LSMEntity && m_flag == "Amount")
            {
                var ration = (m_entity as LSMEntity).RationParent;
                m_LsmTag = ration.RationTag;
                // Marks the parent ration as changed; for example, tag "" becomes "换", while a tag
                // already containing 换 is kept as it is. Undo restores the saved tag either way.
                bool isset = m_LsmTag.Contains("换");
                if (!isset)
                {
                    ration.RationTag += "换";
                }
            }
            else if (m_entity is BillEntity && m_flag == "EarthWorkList")
            {
                QuantityEditCommon.StatEarthWork(m_entity as BillEntity);
            }
            else if ((m_entity is CombinationEntity ||
                      (GlobalVariables.GetFeatures(Base.BaseData.DefineEnum.Features.EarthSelfProcess) &&
                       (m_entity is MaterialEntity || m_entity is EquipmentEntity))) && m_flag == "EarthWorkList")
            {
                QuantityEditCommon.BatchStatEarthWorkRation((m_entity as QuantityBaseEntity).Project);

                QuantityBaseEntity curQuantity = QuantityEditCommon.GetEarthworkCatalog(
                    (m_entity as QuantityBaseEntity).Project);
                QuantityEditCommon.StatAreaSet(curQuantity as CatalogEntity);
            }

            return flag;
        }

        #endregion

        #region ICommand 成员

        public object RefreshData { get; set; }

        #endregion
    }
}
