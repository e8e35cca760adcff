/*
 * Carries a help topic ID and an ElsalixVersion as two public fields.
 */
using Elsalix.VelveTia.Utilities;

namespace Elsalix.Rooster.ViewModel.Messaging
{
  public class HelpMessagePayload
  {
    public int HelpTopicID;
    public ElsalixVersion    ApplicationVersion;
  }
}
