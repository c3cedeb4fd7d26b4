/*
 * Builds the dispatch call detail page's toolbar from the selected call's summary status, and runs
 * the Decide and Action commands that move a call through its dispatch steps. The toolbar offers
 * Decide for a received call or Action for an assigned, en-route or arrived call, followed by the
 * add-information, attachments and history items. Both commands share the BusyIndicator.IsRunning
 * flag as a re-entry guard and act on SelectedItem. The Action command sends one step to
 * CacheDataSource.DispatchCallAction, updates the call's status and asks IDispatchRefreshHelper to
 * reload, while Decide pushes a form seeded from cached lists.
 */
using TELRETIA.Portable.Common;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Dashboard;
using TalroNor.Mobile.Core;
using TalroNor.Mobile.Core.Messages;
using TalroNor.Mobile.Core.Niche;
using TalroNor.Mobile.Core.Providers;
using TalroNor.Mobile.Forms.Pages.TalroNor.Officer;
using TalroNor.Mobile.Forms.View.Custom;
using Prirotix.Core.UI.Messages;
using Prirotix.Mobile.Core.Controls;
using Prirotix.Mobile.Core.Messages;
using Shiny;
using Shiny.Locations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MenuItem = Prirotix.Core.UI.Menu.MenuItem;

namespace TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DispatchCallInfoDetailPage : BasePage
{
    public DispatchCallInfoDetailPage()
    {
        InitializeComponent();
        // The path is resolved against the page's BindingContext, so the label shows
        // SelectedItem.ReceivedTimestamp of whatever object that context holds.
        timestampLabel.SetBinding(Label.TextProperty, new Binding { Path = "SelectedItem.ReceivedTimestamp" });

        BuildToolBar();
    }

    #region Toolbar
    /// <summary>
    /// Items depend on the status at enumeration time: RECEIVED adds Decide, ASSIGNED, ENROUTE and
    /// ARRIVED add Action, and any other status adds neither, so the menu has four or three items,
    /// with the three information items always last.
    /// </summary>
    protected override async IAsyncEnumerable<Prirotix.Core.UI.Menu.MenuItem> GetToolBarMenuItems()
    {
        TalroNorSelectedItemService selectedItemService = Ioc.Resolve<TalroNorSelectedItemService>();

        switch (selectedItemService.SelectedItem.SummaryStatus)
        {
            case DSPSVC_SummaryStatus.RECEIVED:
                yield return new MenuItem
                {
                    Text = AppConstants.DECIDE,
                    FreeCommand = OnDecideCommand,
                    Icon = "tool_btn_decide.svg"
                };
                break;

            case DSPSVC_SummaryStatus.ASSIGNED:
            case DSPSVC_SummaryStatus.ENROUTE:
            case DSPSVC_SummaryStatus.ARRIVED:
                yield return new MenuItem
                {
                    Text = AppConstants.ACTION,
                    FreeCommand = OnActionCommand,
                    Icon = "tool_btn_action.svg"
                };
                break;
        }

        yield return new MenuItem
        {
            Text = AppConstants.ADD_INFO_HEADER,
            FreeCommand = OnAddInformation,
            Icon = "tool_btn_add_information.svg"
        };
        yield return new MenuItem
        {
            Text = AppConstants.ATTACHMENTS,
            FreeCommand = OnAttachments,
            Icon = "tool_btn_attachments.svg"
        };
        yield return new MenuItem
        {
            Text = AppConstants.HISTORY,
            FreeCommand = OnHistory,
            Icon = "tool_btn_call_history.svg"
        };
    }
    #endregion

    #region Command Methods

    private async void OnActionCommand()
    {
        // A second tap while a request runs returns at once; the flag is cleared in finally on
        // every path, including the early return after Cancel.
        if (BusyIndicator.IsRunning)
        {
            return;
        }
        BusyIndicator.IsRunning = true;

        try
        {
            // If the location check throws, the general catch shows the generic action error and
            // no sheet appears.
            await CheckLocationStatus();
            List<string> actions = new List<string>();
            // Each status offers one forward step: ASSIGNED gives dispatch, ENROUTE gives arrive
            // and ARRIVED gives complete; any other status leaves the sheet with only Cancel.
            switch (SelectedItem.SummaryStatus)
            {
                case DSPSVC_SummaryStatus.ASSIGNED:
                    actions.Add(AppConstants.ACTION_DISPATCH);
                    break;

                case DSPSVC_SummaryStatus.ENROUTE:
                    actions.Add(AppConstants.ACTION_ARRIVE);
                    break;

                case DSPSVC_SummaryStatus.ARRIVED:
                    actions.Add(AppConstants.ACTION_COMPLETE);
                    break;
            }
            var result = await Navigation.DisplayActionSheetAsync(AppConstants.ACTION, AppConstants.CANCEL, null, actions.ToArray());
            // Dismissing the sheet yields null or empty, which is handled like Cancel.
            if (string.IsNullOrEmpty(result) || result == AppConstants.CANCEL)
            {
                return;
            }
            // DispatchCallAction is three-state here: true means success, false is turned into an
            // Exception, and null is treated as a transport failure through HttpRequestException.
            bool? response;
            switch (result)
            {
                case AppConstants.ACTION_DISPATCH:
                    response = await CacheDataSource.DispatchCallAction(SelectedItem.Id, BAUPSVC_CallType.ACTION_DISPATCH);
                    if (response == true)
                    {
                        // The status is advanced locally to match the step, so ASSIGNED becomes
                        // ENROUTE after dispatch, and the refresh helper is told to reload.
                        SelectedItem.SummaryStatus = DSPSVC_SummaryStatus.ENROUTE;
                        ServiceContainer.Resolve<IDispatchRefreshHelper>().Refresh();
                    }
                    else if (response == false)
                    {
                        throw new Exception("Not all specified vehicles and/or officers exist.");
                    }
                    else
                    {
                        throw new HttpRequestException();
                    }
                    break;
                case AppConstants.ACTION_ARRIVE:
                    response = await CacheDataSource.DispatchCallAction(SelectedItem.Id, BAUPSVC_CallType.ACTION_ARRIVE);
                    if (response == true)
                    {
                        // After a successful arrive the on-scene information form for the call is
                        // opened, then the history cache is cleared and the status is read back
                        // from the cached call detail instead of being set directly.
                        await Navigation.PushPage(new ArriveOnSceneInformationViewModel { CallId = SelectedItem.Id }, true);
                        CacheDataSource.PreRequestClear(TELRETIA.Portable.Common.AppConstants.CACHE_HISTORY);
                        var onArrive = CacheDataSource.DispatcherCallInfoCall_GetDetail(SelectedItem.Id);
                        if(onArrive != null)
                            SelectedItem.SummaryStatus = onArrive.SummaryStatus;
                            ServiceContainer.Resolve<IDispatchRefreshHelper>().Refresh();
                    }
                    else if(response == false)
                    {
                        throw new Exception("Not all specified vehicles and/or officers exist.");
                    }
                    else
                    {
                        throw new HttpRequestException();
                    }
                    break;
                case AppConstants.ACTION_COMPLETE:
					response = await CacheDataSource.DispatchCallAction(SelectedItem.Id, BAUPSVC_CallType.ACTION_COMPLETE);
					if (response == true)
					{
						SelectedItem.SummaryStatus = DSPSVC_SummaryStatus.COMPLETED;
						ServiceContainer.Resolve<IDispatchRefreshHelper>().Refresh();
					}
					else if(response == false)
					{
						throw new Exception("Not all specified vehicles and/or officers exist.");
					}
					else
					{
						throw new HttpRequestException();
					}
					break;
            }
        }
        catch (BadRequestException bre)
        {
            // Only BadRequestException shows its own message; every other exception, including
            // those thrown above for false and null, ends in the generic action error, so their
            // own texts are not displayed.
            await HandlerHelper.AlertError(AppConstants.DISPATCH_ACTION_RESOLUTION, bre.Message, AppConstants.OK);
        }
        catch (Exception)
        {
            await HandlerHelper.AlertError(AppConstants.DISPATCH_ACTION_RESOLUTION, AppConstants.ERROR_MSG_ACTION_ERROR, AppConstants.OK);
        }
        finally
        {
            BusyIndicator.IsRunning = false;
        }
    }

    public async void OnDecideCommand()
    {
        // Same re-entry guard as the action command; the finally block always clears the flag.
        if (BusyIndicator.IsRunning)
        {
            return;
        }
        BusyIndicator.IsRunning = true;

        try
        {
        // Create a blank model and use the UniversalPicker View as the form
        List<AdviceTypeDTO> viewmodels = CacheDataSource.DispatcherAdviceType_GetList();
        // Both lists come from the cache and are needed to seed the decide form.
        List<ReasonCodeDTO> reasoncodes = CacheDataSource.DispatcherReasonCode_GetList();

        // Only null is checked here; an empty list makes the index 0 access below throw, which the
        // catch turns into the generic alert.
        if(viewmodels == null)
        {
            throw new Exception("Cannot get Alice Types!");
        }
        if(reasoncodes == null)
        {
            throw new Exception("Cannot get Reason Codes!");
        }

        // The first advice type code and first reason code become the form's starting values, and
        // the call id ties the form to the selected call.
        await Navigation.PushPage(new DispatchDecideViewModel(viewmodels[0].Code, reasoncodes[0].Code) { CallId=SelectedItem.Id }, false);
        }
        catch (Exception)
        {
            await HandlerHelper.AlertError(AppConstants.DISPATCH_ACTION_RESOLUTION, AppConstants.ERROR_MSG_ACTION_ERROR, AppConstants.OK);
        }
        finally
        {
            BusyIndicator.IsRunning = false;
        }
    }
	#endregion


	protected override void OnAppearing()
    {
		base.OnAppearing();
        // Runs on every appearance, so coming back from a pushed form such as the decide or
        // on-scene page reloads the dispatch data.
        ServiceContainer.Resolve<IDispatchRefreshHelper>().Refresh();
    }
}
