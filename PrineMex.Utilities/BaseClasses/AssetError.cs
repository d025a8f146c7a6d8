/*
 * Plain data record for one error tied to an asset: a counter, an error type, the error text and a
 * CFGname value.
 */
namespace PrineMex.Utilities.BaseClasses
{
    public class AssetError
    {
        public int Teller { get; set; }
        public int AssetId { get; set; }
        public AssetErrorType Errortype { get; set; }
        public string ErrorText { get; set; }
        public string CFGname { get; set; }
    }
}
