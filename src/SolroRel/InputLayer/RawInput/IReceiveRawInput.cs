/*
 * Declares an empty interface; implementing it requires no members.
 */
namespace SolroRel.InputLayer.RawInput
{
	public interface IReceiveRawInput
	{
	}
}
