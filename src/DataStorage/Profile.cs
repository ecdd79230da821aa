/*
 * Declares the Profile class in the data storage namespace.
 */
namespace DataStorage
{
	public class Profile
	{
	}
}
