/*
 * Three operating system families numbered from 1, so the default value 0 matches none.
 */
namespace PrineMex.BL.Echo.Enums;

public enum OperatingSystemFamily
{
	Windows = 1,
	Mac = 2,
	Linux = 3,
}
