/*
 * Reference-counts meter view models per model Meter, so a meter stays enabled while any view
 * model uses it. A meter is enabled when a view model registers and disabled only after the last
 * registered view model leaves.
 */
namespace Elsalix.Rooster.ViewModel.Managers
{
  using Elsalix.Rooster.Model;
  using Elsalix.Rooster.ViewModel.Windows.Property;
  using System.Collections;
  using System.Collections.Generic;

  /// <summary>
  /// 
  /// </summary>
  public class MeterVMManager : GalaSoft.MvvmLight.ViewModelBase
  {
    /// <summary>
    /// 
    /// </summary>
    private Dictionary<Meter, ArrayList> _meterRefCollection;

    /// <summary>
    /// 
    /// </summary>
    public MeterVMManager()
    {
      _meterRefCollection = new Dictionary<Meter, ArrayList>();
    }
    
    /// <summary>
    /// 
    /// </summary>
    /// <param name="meterVM"></param>
    public void EnableMeter(MeterBase_VM meterVM)
    {
      Meter theMeter = meterVM.Meter;

      ArrayList collection = null;

      if (!_meterRefCollection.ContainsKey(theMeter))
      {
        collection = new ArrayList();
        _meterRefCollection.Add(theMeter, collection);
      }
      else
      {
        _meterRefCollection.TryGetValue(theMeter, out collection);
      }

      // A view model registered twice is stored once, so one DisableMeter call is enough to
      // release it.
      if ((collection != null) && 
          (!collection.Contains(meterVM)))
      {
        collection.Add(meterVM);
      }

      // Set on every call, even when the view model was already registered.
      theMeter.Enabled = true;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="meterVM"></param>
    public void DisableMeter(MeterBase_VM meterVM)
    {
      Meter theMeter = meterVM.Meter;

      ArrayList collection = null;

      if (_meterRefCollection.ContainsKey(theMeter))
      {
        if (_meterRefCollection.TryGetValue(theMeter, out collection))
        {
          if (collection.Contains(meterVM))
          {
            collection.Remove(meterVM);
          }
        }
      }

      // collection stays null when the meter was never tracked, so nothing changes. Example: A and
      // B enable meter M, giving {A, B}; disabling A leaves {B} and M enabled; disabling B empties
      // it, removes the entry and sets M.Enabled false.
      if ((collection != null) && 
          (collection.Count == 0))
      {
        _meterRefCollection.Remove(theMeter);

        theMeter.Enabled = false;
      }
    }
  }
}
