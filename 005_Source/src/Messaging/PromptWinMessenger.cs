/*
 * Names each prompt window with a public string constant on a BaseMessenger subclass, grouped as
 * file prompts, device-label prompts, host network prompts, and connection, compile and firmware
 * prompts. Because these are const fields, their values are copied into each referencing assembly
 * at compile time, so changing one needs those assemblies rebuilt too.
 */
namespace Elsalix.Rooster.ViewModel.Messaging
{
  public class PromptWinMessenger : BaseMessenger
  {
    /// <summary>
    /// These two values keep the abbreviations as they stand and differ from each other by one
    /// character only.
    /// </summary>
    public const string MSG_WIN_PROMPT_NYI = "Operation NYI";
    public const string MSG_WIN_PROMPT_NFI = "Operation NFI";

    /// <summary>
    /// In this group each value is the constant's suffix after MSG_WIN_PROMPT_, written in mixed
    /// case.
    /// </summary>
    public const string MSG_WIN_PROMPT_SEARCHFORIPFAILED = "SearchForIPFailed";
    public const string MSG_WIN_PROMPT_SAVEBEFOREOPERATION = "SaveBeforeOperation";
    public const string MSG_WIN_PROMPT_FILEOPENFAILED = "FileOpenFailed";
    public const string MSG_WIN_PROMPT_FILELOADFAILED = "FileLoadFailed";
    public const string MSG_WIN_PROMPT_FILESAVEFAILED = "FileSaveFailed";
    public const string MSG_WIN_PROMPT_FILEBROWSEFAILED = "FileBrowseFailed";
    public const string MSG_WIN_PROMPT_FILEBACKUPFAILED = "FileBackupFailed";
    public const string MSG_WIN_PROMPT_OPENUPDATECONFIGANDBACKUP = "OpenUpdateConfigAndBackup";
    public const string MSG_WIN_PROMPT_LOADUPDATECONFIGANDBACKUP = "LoadUpdateConfigAndBackup";
    
    /// <summary>
    /// Here the values do not follow the names: the first reads Label, not Labels, and the last
    /// carries extra text after NoPDFReader, so callers should use the constants rather than retype
    /// the text.
    /// </summary>
    public const string MSG_WIN_PROMPT_OVERWRITEDEVICELABELSFILE = "OverwriteDeviceLabelFile";
    public const string MSG_WIN_PROMPT_CREATEDEVICELABELSFAILED = "CreateDeviceLabelsFailed";
    public const string MSG_WIN_PROMPT_NOPDFREADER = "NoPDFReaderInsalled";
    
    /// <summary>
    /// The HOSTERROR_ part of these names is not in their values, and the last two entries have no
    /// such part.
    /// </summary>
    public const string MSG_WIN_PROMPT_HOSTERROR_FAILEDTOADDSTATICIP = "FailedToAddStaticIP";
    public const string MSG_WIN_PROMPT_HOSTERROR_FAILEDTOREMOVESTATICIP = "FailedToRemoveStaticIP";
    public const string MSG_WIN_PROMPT_HOSTERROR_FAILEDTOENABLEDHCP = "FailedToEnableDHCP";
    public const string MSG_WIN_PROMPT_HOSTERROR_FAILEDTODISABLEDHCP = "FailedToDisableDHCP";
    public const string MSG_WIN_PROMPT_CANNOTDELETESTATICIP = "CannotDeleteStaticIP";
    public const string MSG_WIN_PROMPT_ISOKTODISABLEDHCP = "IsItOkDisableDHCP";
    
    /// <summary>
    /// Several values in this group are worded differently from their names, such as
    /// DisconnectOnConnectionLost for DISCONNECT_HALLOST.
    /// </summary>
    public const string MSG_WIN_PROMPT_CONFIGLOAD_FAILED = "ConfigLoadFailed";
    public const string MSG_WIN_PROMPT_DISCONNECT_HALLOST = "DisconnectOnConnectionLost";
    public const string MSG_WIN_PROMPT_DISCONNECT_RECOMPILE = "DisconnectForRecompile";
    public const string MSG_WIN_PROMPT_HAL_CONNECT_FAILED = "HALConnectFailed";
    public const string MSG_WIN_PROMPT_CONFIG_DSPRESOURCESEXCEEDED = "ConfigDSPResourcesExceeded";
    public const string MSG_WIN_PROMPT_COMPILEERROR = "CompileError";
    public const string MSG_WIN_PROMPT_PCOPS_CONNECT_FAILED = "PCOpsConnectFailed";
    public const string MSG_WIN_PROMPT_HAL_COULDNOTLOAD = "HALCouldNotLoad";
    public const string MSG_WIN_PROMPT_HAL_REBOOT_FAILED = "HALRebootFailed";
    public const string MSG_WIN_PROMPT_ISFIRMWAREUPDATEOK = "IsItOkToUpdateFirmware";
    public const string MSG_WIN_PROMPT_ISFIRMWAREROLLBACKOK = "IsItOkToRoolbackFirmware";
    public const string MSG_WIN_PROMPT_ISHALREBOOTOK = "IsItOkToRebootHAL";
    public const string MSG_WIN_PROMPT_FIRMWAREUPDATE_FAILED = "FirmwareUpdateFailed";
    
  }
}
