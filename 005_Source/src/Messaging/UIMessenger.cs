/*
 * Lists UI notification identifiers as string constants on a BaseMessenger subclass, covering
 * busy-state and layout updates, requests to show properties of blocks, control items, presets,
 * links and paging stations or zones, and help actions. The values are compile-time constants
 * copied into referencing assemblies.
 */
using System;

namespace Elsalix.Rooster.ViewModel.Messaging
{
  public class UIMessenger : BaseMessenger
  {
    public const string MSG_UI_BUSY = "Set Busy Action";
    public const string MSG_UI_UPDATEPROCESSINGLAYOUT = "Update Processing Layout";
    public const string MSG_UI_UPDATEROOMCOMBINELAYOUT =  "Update RoomCombine Layout";
    public const string MSG_UI_DND_DRAGDROPSTATECHANGE = "Drag Drop State Change";
    public const string MSG_UI_SHOWLOADSTATUS = "Show Load Status";

    public const string MSG_UI_SHOWPROP_BLOCK = "Show Block Properties";
    public const string MSG_UI_SHOWPROP_CONTROLITEM = "Show ControlItem Properties";
    public const string MSG_UI_SHOWPROP_PRESET = "Show Preset Properties";
    /// <summary>
    /// Unlike its neighbours, this value names the All Presets property dialog as the place where
    /// the selector preset is shown.
    /// </summary>
    public const string MSG_UI_SHOWPROP_SELECTORPRESET = "Show Selector Preset in All Presets Property Dialog";
    public const string MSG_UI_SHOWPROP_LINK = "Show Link Properties";
    public const string MSG_UI_SHOWPROP_STATION = "Show Paging Station Properties";
    public const string MSG_UI_SHOWPROP_ZONE = "Show Paging Zone Properties";
  

    public const string MSG_UI_HELP_SHOW_WINDOW_TOPIC = "Help Show Window Topic";
    public const string MSG_UI_HELP_SEND_MAIL = "Help Send Mail";
    public const string MSG_UI_HELP_CHECK_FOR_WEB_UPDATES = "Help Check For Web Updates";
    public const string MSG_UI_HELP_OPEN_ELSALIX_WEBSITE = "Help Open Elsalix Website";
    public const string MSG_UI_HELP_GETTING_STARTED_VIDEO = "Help Getting Started Video";
  }
}
