/*
 * Parameterless void callback type for a tertiary mouse double click.
 */
namespace SolroRel
{
	public delegate void MouseTertiaryDouble();
}
