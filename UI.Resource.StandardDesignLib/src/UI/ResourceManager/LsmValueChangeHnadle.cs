/*
 * Declares a parameterless delegate type with no return value, for callbacks.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Base.BaseInterface;
using Model.ProjectModel;
using Model.ResourceModel;

namespace UI.ResourceManager
{
    public delegate void LsmValueChangeHnadle();
}
