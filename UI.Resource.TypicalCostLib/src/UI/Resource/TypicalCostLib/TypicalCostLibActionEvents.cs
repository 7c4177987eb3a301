using System.Windows.Forms;
using Base.BaseData;
using Base.CustomControls;
using C1.Win.C1Ribbon;
using C1.Win.C1FlexGrid;
using Base.BaseInterface;

namespace UI.Resource.TypicalCostLib
{
    /// <summary>
    /// summary value changed some changes caused table on the screen changed handle 
    /// </summary>
    public delegate void LsmValueChangeHnadle();
}
