/*
 * Options for Poly2Tri triangulation: the algorithm, the input mode, and the turning direction of
 * a point triple.
 */
namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        DTSweep
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }

    public enum Orientation
    {
        CW,
        CCW,
        Collinear
    }
}
