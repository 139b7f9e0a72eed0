/*
 * Declares one parameterless member, StartAIChat, which returns no value.
 */
namespace ECMCommander.Interfaces
{
    public interface AIExtensionInterface
    {
        void StartAIChat();
    }
}
