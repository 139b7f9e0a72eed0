/*
 * Declares a dialog that is filled by AddControl calls and exposes the entered values as an object
 * array.
 */
using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
	public interface IAutoDialog : IDialog
	{
		void AddControl(ControlType controlType, int rasterInc, string caption, object val);
		object[] Values
		{
			get;
		}
	}
}
