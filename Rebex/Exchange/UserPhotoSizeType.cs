/*
 * Nine photo sizes in ascending order, 0 to 8, so comparing the values compares the sizes.
 */
namespace Rebex.Exchange
{
	internal enum UserPhotoSizeType
	{
		HR48x48,
		HR64x64,
		HR96x96,
		HR120x120,
		HR240x240,
		HR360x360,
		HR432x432,
		HR504x504,
		HR648x648
	}
}
