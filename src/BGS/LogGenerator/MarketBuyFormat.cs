/*
 * A public subclass that fixes GenericFormat to BuyCargo, adding nothing.
 */
namespace EliteBGS.BGS.LogGenerator {
    public class MarketBuyFormat : GenericFormat<BuyCargo> {
    }
}
