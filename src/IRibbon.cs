/*
 * Declares a three-level ribbon model. The ribbon adds and lists tabs and resolves the predefined
 * ones, each tab adds and lists groups, and each group adds plain or check buttons. Tabs, groups
 * and buttons share caption, name and tag properties, and click handlers are attached per button
 * through HookButtonClicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ECMCommander.Interfaces
{
	/// <summary>
	/// Names the predefined tabs that GetSpecialTab resolves.
	/// </summary>
	public enum SpecialRibbonTabs
	{
		Postbox,
		Search,
		Archive,
		Start,
		Document,
		View,
		Tasks,
		Administration
	}
	
	public interface IRibbon
	{
		IRibbonTab AddTab();

		IEnumerable<IRibbonTab> Tabs { get; }

		IRibbonTab GetSpecialTab(SpecialRibbonTabs tab);
	}

	public interface IRibbonTab
	{
		IRibbonGroup AddGroup();

		String Caption { get; set; }
		String Name { get; set; }
		Object Tag { get; set; }

		IEnumerable<IRibbonGroup> Groups { get; }
	}

	public interface IRibbonGroup
	{
		IRibbonButton AddButton();
		IRibbonButton AddCheckButton();

		String Caption { get; set; }
		String Name { get; set; }
		Object Tag { get; set; }

		IEnumerable<IRibbonButton> Buttons { get; }
	}

	public interface IRibbonButton
	{
		Boolean BeginGroup { get; set; }
		Boolean Checked { get; set; }
		String Caption { get; set; }
		String Tooltip { get; set; }
		Image SmallImage { get; set; }
		Image LargeImage { get; set; }
		String Name { get; set; }
		Boolean Visible { get; set; }
		Object Tag { get; set; }

		void HookButtonClicked(EventHandler handler);
	}
}
