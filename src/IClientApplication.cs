/*
 * Declares the host application surface given to extensions. It covers navigation by id or archive
 * path, the current repository node and an event for when it changes, profile and wrapper access,
 * the postbox and ribbon handles, view registration, and state changes for UI parts.
 */
using System;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using ECMCommander.Configuration;
using EloixClient;

namespace ECMCommander.Interfaces
{
	public interface IClientApplication
	{
		void About();
		ELORepositoryNode GetCurrentObject();
		void GotoId(string guidObject);
		void GotoPath(string arcPath);
		ConnectionProfileManager ProfileManager { get; }
		void RegisterView(ClientView view);
		void RefreshViewerObject(object viewObject);
		object AutomationObject { get; }
		IELOIXWrapper IXWrapper { get; }
		IPostboxControl Postbox { get; }
		IRibbon Ribbon { get; }
		void SetUIState(UIPart uiPart, UIState uiState);

		event EventHandler CurrentObjectChanged;
	}
}
