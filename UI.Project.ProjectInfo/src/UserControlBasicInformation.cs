/*
 * Shows a column of buttons on the left, each of which swaps a project-settings panel into the
 * scrolling right-hand area; a panel is created on its button's first click and kept in that
 * button's Tag for reuse. The constructor picks which buttons show and where they sit, based on
 * the project's mode, software type and feature switches, and records those positions so
 * ResetLocation can restore them. The UIEventCommand exposed to callers drives the rest:
 * activation re-lays out the buttons and re-runs the handler of the last shown panel, and the
 * leave event recalculates the project. Destroying the handle unsubscribes every handler and
 * disposes the cached panels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using C1.Win.C1Input;
using Base.BaseSetting;
using Model.ProjectModel;
using Base.BaseData;
using System.Drawing;
using Business.CalculateQuantity;

namespace UI.Project.ProjectInfo
{
	/// <summary>
	/// 基本信息编制
	/// 变电2006
	/// </summary>
	public partial class UserControlBasicInformation : BaseUserControl
	{
		/// <summary>
		/// Project every panel and dialog is built for; set once in the constructor.
		/// </summary>
		private ProjectEntity m_projectEntity = null;
		/// <summary>
		/// Created in the constructor and handed out through CurrentUICommand, so outside code can
		/// raise activate, leave and refresh events that this control handles.
		/// </summary>
		private UIEventCommand m_currentUICommand = null;
		/// <summary>
		/// Layout mode of the panel now shown, kept so the resize handler can apply the same layout
		/// again.
		/// </summary>
		private bool m_bFill = false;
		/// <summary>
		/// Last button whose panel was shown; only ChangeUserControl sets it, and only for a button
		/// that has a Tag.
		/// </summary>
		private C1Button m_activeButton = null;
		/// <summary>
		/// Button positions keyed by control name, taken once at the end of the constructor after
		/// the mode-dependent shuffling; ResetLocation reads them back.
		/// </summary>
		private Dictionary<string, Point> m_locationDictionary = new Dictionary<string, Point>();		
	   
		public UserControlBasicInformation(ProjectEntity projectEntity)
		{
			InitializeComponent();
			this.SetDoubleBuffered();

			// The entity must be stored before the click below, because the base-parameter panel
			// and later handlers read it.
			m_projectEntity = projectEntity;
			//显示基本参数
			c1ButtonBasePara.Tag = new UserControlProjectBaseParam(m_projectEntity);
			// Only the base-parameter panel is created up front; the click shows it at once
			// through the same path a user click takes.
			c1ButtonBasePara.PerformClick();
			if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
			{
				//配网清单才有建设规模 
				c1ButtonConstructionScale.Visible = true;
			}
			else
			{				
				// Outside bill mode, construction scale is hidden and the buttons below it move up
				// one slot. Each slot is read before its owner moves: with the designer y values
				// (scale 372, options 422, library 472, crossing 522), options goes to 372,
				// library to 422 and crossing to 472.
				c1ButtonConstructionScale.Visible = false;
				c1ButtonConstructionScale.Enabled = false;
				c1ButtonAcrossSet.Location = c1ButtonMaterialLibSet.Location;
				c1ButtonMaterialLibSet.Location = c1ButtonProjectConfig.Location;
				c1ButtonProjectConfig.Location = c1ButtonConstructionScale.Location;
			}
			// The library button is hidden unless the condition below matches: ration mode or a
			// bill rush-repair project, with the multi-library feature on and the EDE software
			// type.
			c1ButtonMaterialLibSet.Visible = false;
			if ((m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION || m_projectEntity.IsBillRushRepair()) &&
						GlobalVariables.GetFeatures(DefineEnum.Features.MultiMaterialLib) &&
						(m_projectEntity.BaseInfo.SoftType==DefineEnum.SoftType.PROJECT_EDE))
			{
				c1ButtonMaterialLibSet.Visible = true;
			}
			// Crossing settings appear only for ration projects with the crossing feature; if the
			// library button is hidden, crossing takes over its slot so no gap is left.
			if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION && GlobalVariables.GetFeatures(DefineEnum.Features.LineAccross))
			{
				c1ButtonAcrossSet.Visible = true;
				if (!c1ButtonMaterialLibSet.Visible)
				{
					c1ButtonAcrossSet.Location = c1ButtonMaterialLibSet.Location;
				}
			}
			else
			{
				c1ButtonAcrossSet.Visible = false;
			}
			
			// Positions are captured only after the shuffling above, so later resets keep the
			// mode-dependent order. Add throws on a duplicate key; every button name here is
			// distinct.
			m_locationDictionary.Add(c1ButtonBasePara.Name, c1ButtonBasePara.Location);
			m_locationDictionary.Add(c1ButtonFeeRate.Name, c1ButtonFeeRate.Location);
			m_locationDictionary.Add(c1ButtonTransportRate.Name, c1ButtonTransportRate.Location);
			m_locationDictionary.Add(c1ButtonEarthRate.Name, c1ButtonEarthRate.Location);
			m_locationDictionary.Add(c1ButtonCover.Name, c1ButtonCover.Location);
			m_locationDictionary.Add(c1ButtonIntroduce.Name, c1ButtonIntroduce.Location);
			m_locationDictionary.Add(c1ButtonTechEcnomicIndex.Name, c1ButtonTechEcnomicIndex.Location);
			m_locationDictionary.Add(c1ButtonConstructionScale.Name, c1ButtonConstructionScale.Location);
			m_locationDictionary.Add(c1ButtonProjectConfig.Name, c1ButtonProjectConfig.Location);
			m_locationDictionary.Add(c1ButtonMaterialLibSet.Name, c1ButtonMaterialLibSet.Location);
			m_locationDictionary.Add(c1ButtonAcrossSet.Name, c1ButtonAcrossSet.Location);
			// Applies the hide-earth shift, if it is configured, once the original positions have
			// been saved.
			ResetLocation();
			// Handlers are attached only after the first panel is shown, so the initial
			// PerformClick never reaches them.
			m_currentUICommand = new UIEventCommand();
			m_currentUICommand.OnActiveEvent += new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
			m_currentUICommand.OnLeaveControlEvent += new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
			m_currentUICommand.OnRefreshSettlementEvent += new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);
		}

        /// <summary>
        /// Handles the command's leave event: quantities are gathered first, then the whole project
        /// is recalculated with them.
        /// </summary>
        void m_currentUICommand_OnLeaveControlEvent()
        {
            //重算基本信息
			QuantityEditCommon.StatProjectQuantity(m_projectEntity);
            m_projectEntity.CalculateProject();
        }


		/// <summary>
		/// 更新表单
		/// </summary>
		private void m_currentUICommand_OnRefreshSettlementEvent()
		{
			// Settlement refresh does the same as activation: re-layout, re-show the current panel
			// and re-apply enabling.
			m_currentUICommand_OnActiveEvent();
		}

        //按钮的顺序可能多处会调整，采用一个通用方法给与刷新
		private void ResetLocation()
		{
			// Both buttons are made visible again first, so a later call without the hide-earth
			// setting shows them once more.
			c1ButtonTransportRate.Visible = true;
			c1ButtonEarthRate.Visible = true;
			// Only the nine buttons above the library slot are restored here; the library and
			// crossing buttons keep the places the constructor gave them.
			c1ButtonBasePara.Location = m_locationDictionary[c1ButtonBasePara.Name];
			c1ButtonFeeRate.Location = m_locationDictionary[c1ButtonFeeRate.Name];
			c1ButtonTransportRate.Location = m_locationDictionary[c1ButtonTransportRate.Name];
			c1ButtonEarthRate.Location = m_locationDictionary[c1ButtonEarthRate.Name];
			c1ButtonCover.Location = m_locationDictionary[c1ButtonCover.Name];
			c1ButtonIntroduce.Location = m_locationDictionary[c1ButtonIntroduce.Name];
			c1ButtonTechEcnomicIndex.Location = m_locationDictionary[c1ButtonTechEcnomicIndex.Name];
			c1ButtonConstructionScale.Location = m_locationDictionary[c1ButtonConstructionScale.Name];
			c1ButtonProjectConfig.Location = m_locationDictionary[c1ButtonProjectConfig.Name];

			/////linshi处理 设置土石方
			//目前测算版不去掉土石方
			//广东版
			if (GlobalVariables.SoftWareAreaType == DefineEnum.SoftAreaVersion.STANDARD &&
				SystemPathConfig.IsHideEarth)
			{
				// The order matters here too: each target slot is read before the button that owns
				// it is moved. Every button moves up two slots. In a bill project construction
				// scale is shown, so project options takes the technical-economic slot; otherwise
				// it stands in the hidden construction-scale slot and moves with it.
				c1ButtonTechEcnomicIndex.Location = c1ButtonCover.Location;
				// Worked example in bill mode with designer values: tech index 322→222, scale
				// 372→272, options 422→322, cover 222→122 and introduction 272→172, leaving the
				// transport (122) and earth (172) slots to the hidden buttons.
				c1ButtonConstructionScale.Location = c1ButtonIntroduce.Location;
				c1ButtonProjectConfig.Location = m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL ?
					m_locationDictionary[c1ButtonTechEcnomicIndex.Name] : c1ButtonConstructionScale.Location;
				c1ButtonCover.Location = c1ButtonTransportRate.Location;
				c1ButtonIntroduce.Location = c1ButtonEarthRate.Location;
				c1ButtonTransportRate.Visible = false;
				c1ButtonEarthRate.Visible = false;
			}
		}

		/// <summary>
		/// 响应外部的激活事件
		/// </summary>
		private void m_currentUICommand_OnActiveEvent()
		{
			// Layout is restored before the panel is refreshed, so a changed hide-earth setting
			// shows up on every activation.
			ResetLocation();
			// Nothing is refreshed until some panel has been shown, though the layout reset above
			// has already happened.
			if (m_activeButton == null) return;
			// Calls the click handler again with the stored button as sender, so that cached
			// panels with a refresh method reload and the panel is placed again. Crossing, library
			// and options have no case here, so for them only the enabling below runs.
			switch (m_activeButton.Name)
			{
				case "c1ButtonBasePara":
					c1ButtonBasePara_Click(m_activeButton, null);
					break;
				case "c1ButtonFeeRate":
					c1ButtonFeeRate_Click(m_activeButton, null);
					break;
				case "c1ButtonTransportRate":
					c1ButtonTransportRate_Click(m_activeButton, null);
					break;
				case "c1ButtonEarthRate":
					c1ButtonEarthRate_Click(m_activeButton, null);
					break;
				case "c1ButtonCover":
					c1ButtonCover_Click(m_activeButton, null);
					break;
				case "c1ButtonIntroduce":
					c1ButtonIntroduce_Click(m_activeButton, null);
					break;
				case "c1ButtonTechEcnomicIndex":
					c1ButtonTechEcnomicIndex_Click(m_activeButton, null);
					break;
				case "c1ButtonConstructionScale":
					c1ButtonConstructionScale_Click(m_activeButton, null);
					break;
				default:
					break;
			}
			// Enabling is applied again after the panel switch, so settlement or access changes
			// take effect on each activation.
			SetButtonEnabled();
		}

		private void SetButtonEnabled()
		{
			// Also runs from the Load handler, which may fire before the command has been used.
			if (m_projectEntity == null) return;
			// Only read-write access enables project options; every other authority disables the
			// button.
			if (m_projectEntity.Password.Authority == PasswordEntity.PassWordAuthorityType.READ_WRITE)
			{
				this.c1ButtonProjectConfig.Enabled = true;
			}
			else
			{
				this.c1ButtonProjectConfig.Enabled = false;
			}

			///结算下设置按钮的状态, 这里重复设置了与初始化的地方
			if (m_projectEntity.BaseInfo.IsSettlement && !m_projectEntity.BaseInfo.IsNewSettlementProject)
			{
				 // For an older settlement project, cover, tech index, scale and options are all
				 // turned off. Nothing here turns cover, tech index or scale back on, so they stay
				 // off for the life of this control.
				 c1ButtonCover.Enabled = false;
				 c1ButtonTechEcnomicIndex.Enabled = false;
				 c1ButtonConstructionScale.Enabled = false;
				 this.c1ButtonProjectConfig.Enabled = false;
			}
			if (m_projectEntity.BaseInfo.IsSettlement && m_projectEntity.BaseInfo.IsNewSettlementProject)
			{
				// New settlement projects keep the cover and options buttons usable but lock tech
				// index and scale.
				c1ButtonTechEcnomicIndex.Enabled = false;
				c1ButtonConstructionScale.Enabled = false;
			}
		}

		/// <summary>
		/// 保存数据
		/// </summary>
		public void Save()
		{
			// Only the tech-index panel is saved here. If it was never opened, its Tag holds no
			// panel and nothing is done.
			UserControlTechEcnomicIndexList userControl = c1ButtonTechEcnomicIndex.Tag as UserControlTechEcnomicIndexList;
			if (null == userControl)
			{
				return;
			}
			userControl.Save();
		}

		public UIEventCommand CurrentUICommand
		{
			get { return m_currentUICommand; }
		}

		private void UserControlBasicInformation_Paint(object sender, PaintEventArgs e)
		{
			// Draws a vertical gradient over the whole client area on every repaint.
			ColorStyle.SetBackground(ClientRectangle, LinearGradientMode.Vertical, e);
		}

		private void UserControlBasicInformation_Load(object sender, EventArgs e)
		{
			// The wheel handler is attached at load time, not in the constructor, and removed
			// again when the handle is destroyed.
			MouseWheel += new MouseEventHandler(this.MouseWheel_Refresh);
			SetButtonEnabled();
		}

		private void MouseWheel_Refresh(object sender, MouseEventArgs e)
		{
			// The mouse point is moved by this control's own location before it is tested against
			// the right panel's screen rectangle.
			Point p = new Point(e.X, e.Y);
			p.Offset(this.Location.X, this.Location.Y);
			if (panelRight.RectangleToScreen(panelRight.DisplayRectangle).Contains(p))
			{
				// Scrolls the panel by the wheel delta: at vertical value 300, one notch up (Delta
				// 120) asks for position 180.
				panelRight.AutoScrollPosition = new Point(0, panelRight.VerticalScroll.Value - e.Delta);
			}
		}

		/// <summary>
		/// Shared by all panel buttons: it resets every highlight, marks the sender, and puts the
		/// sender's cached panel alone into the right-hand area.
		/// </summary>
		private void ChangeUserControl(object sender, bool bFill)
		{
			// All eleven buttons get the inactive colour before the sender is highlighted, so at
			// most one stays highlighted.
			c1ButtonBasePara.BackColor =
			c1ButtonFeeRate.BackColor =
			c1ButtonTransportRate.BackColor =
			c1ButtonCover.BackColor =
			c1ButtonEarthRate.BackColor =
			c1ButtonIntroduce.BackColor =
			c1ButtonTechEcnomicIndex.BackColor =
			c1ButtonConstructionScale.BackColor =
			c1ButtonProjectConfig.BackColor =
			c1ButtonMaterialLibSet.BackColor =
			c1ButtonAcrossSet.BackColor = Color.FromArgb(193, 212, 241); ;
			// The layout mode is stored even when no panel is shown, so a later resize uses it.
			m_bFill = bFill;
			// The cast throws if the sender is not a C1Button; a null sender passes through to the
			// check below.
			C1Button btn = (C1Button)sender;
			if (btn != null && btn.Tag != null)
			{
				m_activeButton = btn;
				btn.BackColor = Color.FromArgb(211, 230, 242);
				UserControl uc = (UserControl)btn.Tag;
				// Clear removes the old panel from the area without disposing it; it stays in its
				// button's Tag until OnHandleDestroyed.
				panelRight.Controls.Clear();

				if (bFill)
				{
					uc.Dock = DockStyle.Fill;
				}
				else
				{
					uc.SuspendLayout();
					// Without fill, the panel is sized to the right area's current size and
					// anchored left and right only, so its width follows later resizes but its
					// height does not.
					uc.Bounds = new Rectangle(0, 0, panelRight.Width, panelRight.Height);
					uc.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					uc.BringToFront();
					uc.ResumeLayout();
				}
				panelRight.Controls.Add(uc);
			}
		}

		private void c1ButtonBasePara_Click(object sender, EventArgs e)
		{
			// The base-parameter panel is only ever created in the constructor; each click
			// refreshes its tax rate before showing it.
			if (c1ButtonBasePara.Tag as UserControlProjectBaseParam != null)
			{
				((UserControlProjectBaseParam)c1ButtonBasePara.Tag).RefreshTaxRate();
			}
			ChangeUserControl(sender, false);
		}

		private void c1ButtonFeeRate_Click(object sender, EventArgs e)
		{
			if (c1ButtonFeeRate.Tag as UserControlCofficentAdjustList == null)
			{
				// Created on first click and reused after; fee adjustment is one of the two panels
				// shown in fill mode.
				c1ButtonFeeRate.Tag = new UserControlCofficentAdjustList(m_projectEntity);
			}
			ChangeUserControl(sender, true);
		}

		private void c1ButtonTransportRate_Click(object sender, EventArgs e)
		{
			if (c1ButtonTransportRate.Tag as UserControlTransportParameterList == null)
			{
				// Lazily created and never refreshed on later clicks; shown at a fixed size.
				c1ButtonTransportRate.Tag = new UserControlTransportParameterList(m_projectEntity);
			}
			ChangeUserControl(sender, false);
		}

		private void c1ButtonEarthRate_Click(object sender, EventArgs e)
		{
			if (c1ButtonEarthRate.Tag as Tool.EarthSetTool.UserControlEarthWorkList == null)
			{
				// The earth panel comes from the earthwork tool namespace; it is created once and
				// reused without a refresh.
				c1ButtonEarthRate.Tag = new Tool.EarthSetTool.UserControlEarthWorkList(m_projectEntity);
			}
			ChangeUserControl(sender, false);
		}

		private void c1ButtonCover_Click(object sender, EventArgs e)
		{
			UserControlProjectCoverList userControl = c1ButtonCover.Tag as UserControlProjectCoverList;
			if (userControl == null)
			{
				c1ButtonCover.Tag = new UserControlProjectCoverList(m_projectEntity);
			}
			else
			{
				// A panel that already exists reloads its data before it is shown again; only a
				// new one skips this, since it was just built.
				userControl.RefreshUI();
			}
			ChangeUserControl(sender, true);
		}

		private void c1ButtonAcrossSet_Click(object sender, EventArgs e)
		{
			if (c1ButtonAcrossSet.Tag as UserControlAccrossTypeList == null)
			{
				// Created on first click only; the activation switch has no case for this button,
				// so reactivation does not call it again.
				c1ButtonAcrossSet.Tag = new UserControlAccrossTypeList(m_projectEntity);
			}
			ChangeUserControl(sender, false);
		}

		private void c1ButtonIntroduce_Click(object sender, EventArgs e)
		{
			UserControlWeaveIntroduceList userControl = c1ButtonIntroduce.Tag as UserControlWeaveIntroduceList;
			if (userControl == null)
			{
				c1ButtonIntroduce.Tag = new UserControlWeaveIntroduceList(m_projectEntity);
			}
			else
			{
				// A cached introduction panel reloads its data before it is shown again.
				userControl.RefreshUI();
			}
			ChangeUserControl(sender, false);

		}

		private void c1ButtonTechEcnomicIndex_Click(object sender, EventArgs e)
		{
			UserControlTechEcnomicIndexList userControl = c1ButtonTechEcnomicIndex.Tag as UserControlTechEcnomicIndexList;
			if (userControl == null)
			{
				c1ButtonTechEcnomicIndex.Tag = new UserControlTechEcnomicIndexList(m_projectEntity);
			}
			else
			{
				// A cached tech-index panel reloads its data before it is shown again.
				userControl.RefreshUI();
			}
			ChangeUserControl(sender, false);
		}

		private void UserControlBasicInformation_Resize(object sender, EventArgs e)
		{
			// Applies the stored layout mode again to the panel in the right area, using the
			// area's new size.
			foreach (UserControl uc in panelRight.Controls)
			{
				panelRight.Controls.Clear();

				if (m_bFill)
				{
					uc.Dock = DockStyle.Fill;
				}
				else
				{
					uc.SuspendLayout();
					uc.Bounds = new Rectangle(0, 0, panelRight.Width, panelRight.Height);
					uc.Anchor = AnchorStyles.Left | AnchorStyles.Right;
					uc.BringToFront();
					uc.ResumeLayout();
				}
				panelRight.Controls.Add(uc);
			}
		}

		private void c1ButtonConstructionScale_Click(object sender, EventArgs e)
		{
			UserControlConstructionScale userControl = c1ButtonConstructionScale.Tag as UserControlConstructionScale;
			if (null == userControl)
			{
				// Created on first click; a later click shows the same instance without reloading
				// it.
				c1ButtonConstructionScale.Tag = new UserControlConstructionScale(m_projectEntity);
			}

			ChangeUserControl(sender, false);
		}

		private void UserControlBasicInformation_Leave(object sender, EventArgs e)
		{
			//Save Tech Ecnomic Index Data
			//封面表的修改在封面的控件里已经保存了。
			UserControlTechEcnomicIndexList userControl1 = c1ButtonTechEcnomicIndex.Tag as UserControlTechEcnomicIndexList;
			// Tech-index data is saved only if that panel was ever opened.
			if (userControl1 != null)
			{
				userControl1.Save();
			}
		}

		/// <summary>
		/// 释放此窗口使用到的资源
		/// </summary>		
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// The base handle teardown runs first, then handlers are removed and the cached panels
			// disposed.
			base.OnHandleDestroyed(e);
			// Removing a newly built delegate matches the one attached earlier because it has the
			// same target and method. Any exception is swallowed so that the disposal below still
			// runs.
			try
			{
				m_currentUICommand.OnActiveEvent -= new UIEventCommand.OnActivateEventHandler(m_currentUICommand_OnActiveEvent);
				m_currentUICommand.OnLeaveControlEvent -= new UIEventCommand.OnLeaveEventHandle(m_currentUICommand_OnLeaveControlEvent);
				m_currentUICommand.OnRefreshSettlementEvent -= new UIEventCommand.OnRefreshSettlementHandle(m_currentUICommand_OnRefreshSettlementEvent);

				this.MouseWheel -= new MouseEventHandler(this.MouseWheel_Refresh);
				c1ButtonConstructionScale.Click -= new EventHandler(c1ButtonConstructionScale_Click);
				c1ButtonTechEcnomicIndex.Click -= new EventHandler(c1ButtonTechEcnomicIndex_Click);
				c1ButtonIntroduce.Click -= new EventHandler(c1ButtonIntroduce_Click);
				c1ButtonCover.Click -= new EventHandler(c1ButtonCover_Click);
				c1ButtonEarthRate.Click -= new EventHandler(c1ButtonEarthRate_Click);
				c1ButtonTransportRate.Click -= new EventHandler(c1ButtonTransportRate_Click);
				c1ButtonFeeRate.Click -= new EventHandler(c1ButtonFeeRate_Click);
				c1ButtonBasePara.Click -= new EventHandler(c1ButtonBasePara_Click);
				c1ButtonProjectConfig.Click -= new EventHandler(c1ButtonProjectConfig_Click);
				
				this.Load -= new EventHandler(UserControlBasicInformation_Load);
				this.Paint -= new PaintEventHandler(UserControlBasicInformation_Paint);
				this.Leave -= new EventHandler(UserControlBasicInformation_Leave);
				this.Resize -= new EventHandler(UserControlBasicInformation_Resize);
			}
			catch (Exception)
			{
			}

			// Every button's cached panel is disposed; buttons whose Tag holds no UserControl are
			// skipped.
			ReleaseUC(c1ButtonTransportRate);
			ReleaseUC(c1ButtonFeeRate);
			ReleaseUC(c1ButtonBasePara);
			ReleaseUC(c1ButtonCover);
			ReleaseUC(c1ButtonEarthRate);
			ReleaseUC(c1ButtonTechEcnomicIndex);
			ReleaseUC(c1ButtonIntroduce);
			ReleaseUC(c1ButtonConstructionScale);
			ReleaseUC(c1ButtonProjectConfig);
			ReleaseUC(c1ButtonMaterialLibSet);
			ReleaseUC(c1ButtonAcrossSet);
		}

		/// <summary>
		/// Disposes whatever UserControl a button holds in its Tag; a null button or a Tag of
		/// another type is left alone.
		/// </summary>
		private void ReleaseUC(Button bt)
		{
			if (bt == null)
			{
				return;
			}
			UserControl userControl = bt.Tag as UserControl;
			if (userControl != null)
			{
				userControl.Dispose();
			}
		}

		private void c1ButtonProjectConfig_Click(object sender, EventArgs e)
		{
			FormProjectCustomConfig frmProjectOption = new FormProjectCustomConfig(m_projectEntity);
			// Opens the project options modally; whatever the dialog returns, terrain results on
			// the base-parameter panel are then updated.
			frmProjectOption.ShowDialog(this);
			UserControlProjectBaseParam userParam = this.c1ButtonBasePara.Tag as UserControlProjectBaseParam;
			if (userParam != null)
			{
				userParam.UpdateTerrainResult();
			}
		}

		public void UpdateBillView()
		{
			// Settlement projects are skipped; otherwise the view refreshes just as on activation.
			if (m_projectEntity.BaseInfo.IsSettlement)
			{
				return;
			}
			m_currentUICommand_OnActiveEvent();
		}

		#region 批量设置材料价格、人工台班及其他费用价格
		private void c1ButtonMaterialLibSet_Click(object sender, EventArgs e)
		{
			// An empty weave mode means the project's type matches no supported mode, so no price
			// dialog is shown.
			string weaveMode = GetWeaveMode();
			if (weaveMode == string.Empty)
			{
				return;
			}

			CommonForm.FormBatchSetPrice frm = new CommonForm.FormBatchSetPrice(weaveMode, SystemPath.MeterialLib + "\\广东省局招标材料库.binary",m_projectEntity.IsRushRepair());
			frm.InitPrice(m_projectEntity.BaseInfo.PriceList);
			// Nothing happens unless the batch price dialog returns Yes; only then is the chosen
			// price list stored on the project, before the options dialog is shown.
			if (System.Windows.Forms.DialogResult.Yes == frm.ShowDialog())
			{
				m_projectEntity.BaseInfo.PriceList = frm.PriceIDList;
				FormOption option = new FormOption();
				if (DialogResult.OK == option.ShowDialog())
				{
					string text = "";
					if (option.FlushMaterial)
					{
						// Material and equipment prices are refreshed from the manager and price
						// IDs the dialog chose.
						CommonForm.RefreshMaterialLibPrice.RefreshMaterialEquipmentPrice(frm.MaterialManager, m_projectEntity, frm.PriceIDList);
						text += "刷新材料价格";
						text += "，";
					}
					if (option.FlushLaborPrice)
					{
						List<Model.FeeTableModel.SporadicItemEntity> list = m_projectEntity.SporadicItemTable.FeeEntity.GetEnumerator();
						for (int i = 0; i < list.Count; i++)
						{
							// Only leaf sporadic items with a non-blank code are repriced from the
							// library; parent rows are left as they are.
							if ((list[i].Children == null || list[i].Children.Count == 0) && list[i].Code.IsNotBlank())
							{
								decimal newUnitPrice = CommonForm.RefreshMaterialLibPrice.GetMaterialPrice(frm.MaterialManager, list[i].Code, m_projectEntity.BaseInfo.PriceList);
								list[i].UnitPrice = newUnitPrice;
							}
						}
						text += "刷新零星项目人工台班价格";
					}
					// When only the material part was added, its trailing full-width comma is
					// trimmed; when neither was chosen the text stays empty and no message
					// appears.
					if (text.EndsWith("，"))
					{
						text = text.Remove(text.Length - 1);
					}
					if (text != "")
					{
						PopMessage.PopupMessage(text + "成功！");
					}
				}
			}
		}

        /// <summary>
        /// Maps the project to a weave-mode label: EDE uses its bill or ration mode, while IMPMAIN
        /// uses project type and sub-type. A null project or any other combination gives an empty
        /// string.
        /// </summary>
        public string GetWeaveMode()
        {
            string weaveMode = string.Empty;
            if (m_projectEntity == null) return weaveMode;
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_EDE)
            {
                if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.BILL)
                {
                    weaveMode = "配网清单";
                }
                else if (m_projectEntity.BaseInfo.ProjectMode == DefineEnum.ProjectMode.RATION)
                {
                    weaveMode = "配网定额";
                }
            }
            if (m_projectEntity.BaseInfo.SoftType == DefineEnum.SoftType.PROJECT_IMPMAIN)
            {
                if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.IMP)
                {
                    if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                    {
                        weaveMode = "技改变电";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        weaveMode = "技改电缆";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        weaveMode = "技改架空";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                    {
                        weaveMode = "技改通信";
                    }
                }
                if (m_projectEntity.BaseInfo.ProjectPropertyInfo.ProjectType == DefineEnum.ProjectType.MAIN)
                {
                    if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.SUBSTATION)
                    {
                        weaveMode = "检修变电";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.CABLES)
                    {
                        weaveMode = "检修电缆";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.OVERHEADLINES)
                    {
                        weaveMode = "检修架空";
                    }
                    else if (m_projectEntity.BaseInfo.ProjectPropertyInfo.SubProjectType == DefineEnum.SubProjectType.COMMUNICATION)
                    {
                        weaveMode = "检修通信";
                    }
                }
            }
            return weaveMode;
        }
		#endregion
	}
}
