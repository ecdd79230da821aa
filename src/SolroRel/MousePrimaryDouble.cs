/*
 * Parameterless void callback type for a primary mouse double click.
 */
namespace SolroRel
{
	public delegate void MousePrimaryDouble();
}
