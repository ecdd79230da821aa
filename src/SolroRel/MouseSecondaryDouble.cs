/*
 * Parameterless void callback type for a secondary mouse double click.
 */
namespace SolroRel
{
	public delegate void MouseSecondaryDouble();
}
