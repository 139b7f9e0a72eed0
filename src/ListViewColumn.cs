/*
 * Declares a public column class that has no members beyond a parameterless constructor.
 */
namespace ECMCommander.Interfaces
{
    public class ListViewColumn
    {
        public ListViewColumn()
        {
        }
    }
}
