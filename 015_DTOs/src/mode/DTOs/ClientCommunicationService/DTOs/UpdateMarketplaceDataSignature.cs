/*
 * Plain holder for three strings: PTCS, public_key and private_key.
 */
namespace ClientCommunicationService.DTOs
{
    public class UpdateMarketplaceDataSignature
    {
        public string PTCS { get; set; }

        public string public_key { get; set; }

        public string private_key { get; set; }
    }
}
