/*
 * Holds one private PjManager, which each new PjCtlPort creates in its constructor.
 */
namespace PelviNex
{
    class PjCtlPort
    {
        private PjManager manager;

        public PjCtlPort()
        {
            manager = new PjManager();
        }
    }
}
