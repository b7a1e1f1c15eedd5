namespace BradaVan.RIOS.CHWCommon.Assets {
    /// <summary>An AllAssets that no site feeds, for trying views without a connection.</summary>
    public class AllAssetsMock : AllAssets {
    } // AllAssetsMock
} // BradaVan.RIOS.CHWCommon.Assets
