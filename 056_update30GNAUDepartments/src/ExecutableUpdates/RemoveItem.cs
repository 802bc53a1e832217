/*
 * Holds a C_REG and C_RAJ pair as public fields.
 */
namespace ExecutableUpdates
{
    public class RemoveItem
    {
        public int C_RAJ;
        public int C_REG;
    }
}
