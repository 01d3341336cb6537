/*
 * One map cell: integer grid indices, float coordinates and a walkability flag.
 */
namespace ServerProtocol
{
    public class Grid
    {
        public int indeX;

        public int indeY;

        public float x;

        public float y;

        public bool Walkable;
    }
}
