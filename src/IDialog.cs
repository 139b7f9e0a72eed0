using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
	/// <summary>
	/// basic interface for MessageBox or ECMDialog for use in the resource system
	/// </summary>
	public interface IDialog 
	{
		/// <summary>
		/// Lets the dialog be driven the same way whether it is a message box or a custom form.
		/// </summary>
		void Close();
		DialogResult ShowDialog();
		string Text {get;set;}
	}
}
