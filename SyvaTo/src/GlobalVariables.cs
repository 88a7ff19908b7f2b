/*
 * A component that holds the game's name, which is "NoName" unless set.
 */
namespace SyvaTo
{
    public class GlobalVariables:Component
    {
        public string GameName="NoName";

        public GlobalVariables()
        {
        }
    }
}
