/*
 * Declares a form that is bound to a repository node through DataSource and displayed by Show.
 */
using System.Windows.Forms;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;

namespace ECMCommander.Interfaces
{
	public interface IKeywordingForm
	{
		ELORepositoryNode DataSource
		{
			get;
			set;
		}
		void Show();
	}
}
