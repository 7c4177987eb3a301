/*
 * Validates and commits edits to the project's numeric base-parameter fields, and paints the panel
 * title bars. Two check methods guard two separate groups of five terrain-share inputs: the
 * plain-named group and the Cable-prefixed group. Each check keeps its group's total at or below
 * 100 and rolls a rejected input back to its last stored value. Accepted values go to
 * UpdateNumericEdit, which records the value as a string in BaseInfoUserControlDictionary, keyed
 * by control name, marks the project as edited and copies the value into the matching BaseInfo
 * property. That dictionary is also what the checks read when they roll a value back.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Base.BaseSetting;
using Model.ProjectModel;
using Base.CustomControls;
using Data.DataAccess;
using Tool.EarthSetTool;
using Business.Command;
using UI.Project.CommonForm;

namespace UI.Project.ProjectInfo
{
    /// <summary>
    /// 项目基本参数
    /// </summary>
    public partial class UserControlProjectBaseParam : BaseUserControl
    {
        #region 固定成员

        /// <summary>
        /// 取得地形各占比例
        /// </summary>
        private bool CheckTerrainFactor(C1.Win.C1Input.C1NumericEdit numericEdit, decimal value)
        {
            // The control's Name drives every step below: it picks the switch branch, the model
            // property and the dictionary key used for rollback.
            string nowControlName = numericEdit.Name;

            // Any control outside the five terrain inputs passes with true, and this method stores
            // and updates nothing for it.
            if (!"numericEditHillRate".Equals(nowControlName) &&
                !"numericEditCountryRate".Equals(nowControlName) &&
                !"numericEditMountainRate".Equals(nowControlName) &&
                !"numericEditMarshRate".Equals(nowControlName) &&
                !"numericEditDesertRate".Equals(nowControlName))
            {
                return true;
            }

            // Sums the current text of all five inputs, each passed through RoundAs(2). At this
            // point the edited control's text still holds its previous value, so the switch below
            // swaps that share for the incoming one.
            decimal terrainRate = CommonFunctions.ToDecimal(numericEditHillRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditCountryRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditMountainRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditMarshRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditDesertRate.Text).RoundAs(2);

            // Replaces the edited field's old share with the new value. Example: hill 30, country
            // 40, mountain 20, marsh 0 and desert 0 give 90. Typing 35 into mountain gives 90 - 20
            // + 35 = 105, which the next check rejects.
            switch (nowControlName)
            {
                case "numericEditHillRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditHillRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditCountryRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCountryRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditMountainRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditMountainRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditMarshRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditMarshRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditDesertRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditDesertRate.Text).RoundAs(2) + value;
                    break;
            }

            // A total of exactly 100 is accepted; only a total above 100 is refused.
            if (terrainRate > 100)
            {
                PopMessage.PopupMessage("地形比例之和不能超过100", "输入错误");
                // Restores the value UpdateNumericEdit last recorded for this control, or 0 if
                // none was ever stored. The false return tells the caller the input was rejected.
                string oldValue = m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(numericEdit.Name)
                                      ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name]
                                      : "0";
                numericEdit.Value = CommonFunctions.ToDecimal(oldValue);
                return false;
            }

            // While the text ends with a decimal point, as in "12.", the value is stored but not
            // written back to the control, so the number the user is still typing is not replaced.
            // Otherwise the control is also set to the accepted value.
            if (numericEdit.Text.EndsWith("."))
            {
                UpdateNumericEdit(numericEdit, value, false);
            }
            else
            {
                UpdateNumericEdit(numericEdit, value, true);
            }

            return true;
        }

        /// <summary>
        /// 取得地形各占比例
        /// </summary>
        private bool CheckCableTerrainFactor(C1.Win.C1Input.C1NumericEdit numericEditCable, decimal value)
        {
            // Same steps as CheckTerrainFactor, applied to the Cable-prefixed inputs. The two
            // groups are summed and limited separately, so each group may reach 100 on its own.
            string nowControlName = numericEditCable.Name;

            if (!"numericEditCableHillRate".Equals(nowControlName) &&
                !"numericEditCableCountryRate".Equals(nowControlName) &&
                !"numericEditCableMountainRate".Equals(nowControlName) &&
                !"numericEditCableMarshRate".Equals(nowControlName) &&
                !"numericEditCableDesertRate".Equals(nowControlName))
            {
                return true;
            }

            // Sums only the Cable inputs. Example: cable hill 50 and cable country 50 give 100,
            // which passes even if the plain-named group also totals 100.
            decimal terrainRate = CommonFunctions.ToDecimal(numericEditCableHillRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditCableCountryRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditCableMountainRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditCableMarshRate.Text).RoundAs(2) +
                                  CommonFunctions.ToDecimal(numericEditCableDesertRate.Text).RoundAs(2);

            switch (nowControlName)
            {
                case "numericEditCableHillRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCableHillRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditCableCountryRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCableCountryRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditCableMountainRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCableMountainRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditCableMarshRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCableMarshRate.Text).RoundAs(2) + value;
                    break;
                case "numericEditCableDesertRate":
                    terrainRate = terrainRate - CommonFunctions.ToDecimal(numericEditCableDesertRate.Text).RoundAs(2) + value;
                    break;
            }

            if (terrainRate > 100)
            {
                PopMessage.PopupMessage("地形比例之和不能超过100", "输入错误");
                // Rolls back from the same dictionary as the plain-named group; the Cable control
                // names keep the two groups' entries apart.
                string oldValue = m_projectEntity.BaseInfo.BaseInfoUserControlDictionary.ContainsKey(
                    numericEditCable.Name)
                                      ? m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[
                                          numericEditCable.Name]
                                      : "0";
                numericEditCable.Value = CommonFunctions.ToDecimal(oldValue);
                return false;
            }

            // Same trailing-decimal-point rule as the plain-named group: the value is stored, but
            // the control is left alone until the number is complete.
            if (numericEditCable.Text.EndsWith("."))
            {
                UpdateNumericEdit(numericEditCable, value, false);
            }
            else
            {
                UpdateNumericEdit(numericEditCable, value, true);
            }

            return true;
        }

        /// <summary>
        /// 更新改变
        /// </summary>
        private void UpdateNumericEdit(C1.Win.C1Input.C1NumericEdit numericEdit, decimal newValue, bool bUpdateControl)
        {
            // When bUpdateControl is false, the control's Value is left untouched; the dictionary
            // and the model are updated either way.
            if (bUpdateControl)
            {
                numericEdit.Value = newValue;
            }

            // Each name is recorded here, including names the switch below has no case for. This
            // entry is what both terrain checks read when they roll a rejected input back.
            m_projectEntity.BaseInfo.BaseInfoUserControlDictionary[numericEdit.Name] = newValue.ToString();
            // Flags the project as changed after any committed value, whether or not a property
            // below is set.
            m_projectEntity.IsEdit = true;

            // Maps each control name to its model property. A name without a case, such as a
            // renamed control, reaches only the dictionary and the IsEdit flag.
            switch (numericEdit.Name)
            {
                case "numericEditMaterialCustodyRate":
                    m_projectEntity.BaseInfo.MaterialCustodyRate = newValue;
                    break;
                case "numericEditMaterialTransportRate":
                    m_projectEntity.BaseInfo.MaterialTransportRate = newValue;
                    break;
                case "numericEditEquipmentTransportMixRate":
                    m_projectEntity.BaseInfo.EquipmentTransportMixRate = newValue;
                    break;
                case "numericEditEquipmentSafekeepingRate":
                    m_projectEntity.BaseInfo.EquipmentSafekeepingRate = newValue;
                    break;
                case "numericEditMaterialSafekeepingRate":
                    m_projectEntity.BaseInfo.MaterialSafekeepingRate = newValue;
                    break;

                // The plain-named terrain inputs write to TerrainFactor; these are the five names
                // CheckTerrainFactor validates.
                case "numericEditMountainRate":
                    m_projectEntity.BaseInfo.TerrainFactor.MountainRate = newValue;
                    break;
                case "numericEditCountryRate":
                    m_projectEntity.BaseInfo.TerrainFactor.CountryRate = newValue;
                    break;
                case "numericEditHillRate":
                    m_projectEntity.BaseInfo.TerrainFactor.HillRate = newValue;
                    break;
                case "numericEditMarshRate":
                    m_projectEntity.BaseInfo.TerrainFactor.MarshRate = newValue;
                    break;
                case "numericEditDesertRate":
                    m_projectEntity.BaseInfo.TerrainFactor.DesertRate = newValue;
                    break;

                // The Cable-prefixed terrain inputs write to CableTerrainFactor, matching the
                // names CheckCableTerrainFactor validates.
                case "numericEditCableMountainRate":
                    m_projectEntity.BaseInfo.CableTerrainFactor.MountainRate = newValue;
                    break;
                case "numericEditCableCountryRate":
                    m_projectEntity.BaseInfo.CableTerrainFactor.CountryRate = newValue;
                    break;
                case "numericEditCableHillRate":
                    m_projectEntity.BaseInfo.CableTerrainFactor.HillRate = newValue;
                    break;
                case "numericEditCableMarshRate":
                    m_projectEntity.BaseInfo.CableTerrainFactor.MarshRate = newValue;
                    break;
                case "numericEditCableDesertRate":
                    m_projectEntity.BaseInfo.CableTerrainFactor.DesertRate = newValue;
                    break;

                // The remaining cases copy rates, counts, capacities and line lengths straight
                // into BaseInfo, with no range check in this method.
                case "numericEditAccrualYearRate":
                    m_projectEntity.BaseInfo.CreditInfo.AccrualYearRate = newValue;
                    break;
                case "numericEditAccrualRate":
                    m_projectEntity.BaseInfo.CreditInfo.AccrualRate = newValue;
                    break;
                case "numericEditCurrentUnitNumber":
                    m_projectEntity.BaseInfo.CurrentUnitNumber = newValue;
                    break;
                case "numericEditSingleCapacity":
                    m_projectEntity.BaseInfo.SingleCapacity = newValue;
                    break;
                case "numericEditCurrentCapacity":
                    m_projectEntity.BaseInfo.CurrentCapacity = newValue;
                    break;
                case "numericEdit10kVSkyLineLength":
                    m_projectEntity.BaseInfo.TenkVSkyLineLength = newValue;
                    break;
                case "numericEdit1kVSkyLineLength":
                    m_projectEntity.BaseInfo.OnekVSkyLineLength = newValue;
                    break;
                case "numericEditCableLineLength":
                    m_projectEntity.BaseInfo.CableLineLength = newValue;
                    break;

            }

        }


        #endregion 区域 (#region 固定成员)

        #region 界面设置 (#region 界面设置)
        #region 设置面板内容区背景
        /// <summary>
        /// 地形面板
        /// </summary>
        private void panelTerrian_Paint(object sender, PaintEventArgs e)
        {
            // All four content-panel Paint handlers route through SetPanelBackgroud, so a change
            // there reaches every content panel.
            Panel panel = sender as Panel;
            SetPanelBackgroud(panel, e);
        }
        /// <summary>
        /// 项目信息
        /// </summary>
        private void panelInfo_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelBackgroud(panel, e);
        }
        /// <summary>
        /// 价费率
        /// </summary>
        private void panelRate_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelBackgroud(panel, e);
        }
        /// <summary>
        /// 其他
        /// </summary>
        private void panelAccrual_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelBackgroud(panel, e);
        }

        private void SetPanelBackgroud(Panel panel, PaintEventArgs e)
        {
        }
        #endregion

        #region 设置面板Title区背景

        /// <summary>
        /// 项目信息
        /// </summary>
        private void panelInfoTitle_Paint(object sender, PaintEventArgs e)
        {
            // Each title Paint handler forwards its own panel to SetPanelTitleBackgroud, so all
            // four title bars share one look.
            Panel panel = sender as Panel;
            SetPanelTitleBackgroud(panel, e);
        }

        private void panelRateTitle_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelTitleBackgroud(panel, e);
        }

        private void panelTerrianTitle_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelTitleBackgroud(panel, e);
        }

        private void panelAccrualTitle_Paint(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            SetPanelTitleBackgroud(panel, e);
        }

        /// <summary>
        /// Fills the whole client area of the panel with a vertical gradient, from the blue built
        /// by Color.FromArgb(16, 94, 170) at the top to white at the bottom.
        /// </summary>
        private void SetPanelTitleBackgroud(Panel panel, PaintEventArgs e)
        {
            // The handler draws on every Paint event, so after a resize the gradient is rebuilt
            // from the panel's current ClientRectangle.
            Graphics g = e.Graphics;
            LinearGradientBrush lBrush = new LinearGradientBrush(
               panel.ClientRectangle, Color.FromArgb(16, 94, 170), Color.White, LinearGradientMode.Vertical);
            g.FillRectangle(lBrush, panel.ClientRectangle);
        }

        #endregion

        /// <summary>
        /// 更新地形比例
        /// </summary>
        public void UpdateTerrainResult()
        {
            // Shown as the stored rate plus one, as on load.
            terrainResult.Text = (m_projectEntity.BaseInfo.TerrainFactor.TerrainRate + 1) + "";
            // The cable result is built from CableTerrainFactor with the same plus-one display
            // rule.
            cableTerrainResult.Text = (m_projectEntity.BaseInfo.CableTerrainFactor.TerrainRate + 1) + "";
        }

        #endregion

        #region 定义系统默认函数 (#region 定义系统默认函数)
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // Dispose call. base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
