/*
 * Parameterless void callback type; the new volume is not passed.
 */
namespace SolroRel
{
	public delegate void VolumeChanged();
}
