/*
 * A plain pair of integer x and y coordinates.
 */
namespace WeltaRa.Util
{
    public struct POINT
    {
        public int x;
        public int y;
    }
}
