/*
 * Wraps one audio channel model for the hardware view, carrying its direction, connector type and
 * label as settable values. The constructor keeps the model and builds a name view model over that
 * same instance.
 */
namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
  using Elsalix.Rooster.ViewModel.Common;

  /// <summary>
  /// 
  /// </summary>
  public class AudioChannel_VM : BaseDevice_VM
  {
    /// <summary>
    /// 
    /// </summary>
    private Model.Channel _channel;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="channelDirection"></param>
    /// <param name="connectorType"></param>
    /// <param name="label"></param>
    public AudioChannel_VM(Model.Channel channel, Enums.CHANNEL_DIRECTION channelDirection, Enums.CONNECTOR_TYPE connectorType, string label)
    {
      _channel = channel;

      Direction = channelDirection;
      Connector = connectorType;
      Label = label;

      // NameVM is built over the same channel instance held in _channel, so both look at one
      // model.
      NameVM = new Name_VM(_channel);
    }

    /// <summary>
    /// 
    /// </summary>
    public override void Cleanup()
    {
      // Adds nothing of its own; all teardown comes from BaseDevice_VM.
      base.Cleanup();
    }

    #region Control Panel vars
    /// <summary>
    /// </summary>
    public Enums.CHANNEL_DIRECTION Direction { get; set; }

    /// <summary>
    /// </summary>
    public Enums.CONNECTOR_TYPE Connector { get; set; }

    /// <summary>
    /// </summary>
    public string Label { get; set; }
    #endregion

    /// <summary>
    /// 
    /// </summary>
    public Model.Channel Channel
    {
      get
      {
        // Read-only: the channel can only be set through the constructor.
        return (_channel);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    public Name_VM NameVM { get; set; }

  }
}
