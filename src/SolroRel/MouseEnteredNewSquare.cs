/*
 * Callback type receiving the square the mouse entered and its grid point.
 */
namespace SolroRel
{
	public delegate void MouseEnteredNewSquare( ISquareScript squareScript, GridPoint gridPoint);
}
