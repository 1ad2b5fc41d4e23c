// Stand-in for the AATKit ad SDK's start-up configuration (com.amazon.aatkit.AATKitConfiguration).
namespace com.amazon.aatkit
{
    public class AATKitConfiguration
    {
        public enum Consent { OBTAINED, WITHHELD }

        public bool ConsentRequired;
        public Consent SimpleConsent;
        public bool UseGeoLocation;
        public bool UseDebugShake;
    }
}
