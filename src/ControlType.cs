/*
 * Lists four control kinds with explicit values from 1 to 4.
 */
namespace ECMCommander.Interfaces
{
    public enum ControlType
    {
        Label = 1,
        CheckBox = 2,
        RadioButton = 3,
        TextField = 4,
    }
}
