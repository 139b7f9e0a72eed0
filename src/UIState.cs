/*
 * Parts and states passed to SetUIState, where Disabled | Hidden combines to 3.
 */
using System;

namespace ECMCommander.Interfaces
{
	public enum UIPart
	{
		Ribbon,
		NavigationPane,
		WebBrowser
	}

	[Flags]
	public enum UIState
	{
		Default,
		Disabled,
		Hidden
	}
}
