/*
 * A component with no behaviour of its own, which can be built for a parent screen or by
 * reflection.
 */
namespace SyvaTo
{
    public class SimpleComp : Component
    {
        public SimpleComp(GameScreen Parent)
            : base(GenerateRandomName(), Parent)
        {
        }

        public SimpleComp()
        {
            
        }

    }
}
