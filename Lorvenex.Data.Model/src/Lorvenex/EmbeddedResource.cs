// ReSharper disable once CheckNamespace
namespace Lorvenex
{
    /// <summary>
    /// The manifest resources that EmbeddedResources.GetResourceName maps to their names.
    /// </summary>
    public enum EmbeddedResource
    {
        Assets_TrafoData_S2PToCm2500c_bin,
        Assets_TrafoData_S2PToCm25cg_bin,
        Properties_NumberRangeResources_resx,
        Properties_Resources_resx,
        Properties_Resources_de_resx,
        Properties_Resources_es_resx,
        Properties_Resources_fr_resx,
        Properties_Resources_it_resx,
        Properties_Resources_ja_resx,
        Properties_Resources_ru_resx,
        Properties_Resources_zh_CN_resx,
        Properties_Resources_zh_resx,
    }

    /// <summary>
    /// The resources under Assets.TrafoData.
    /// </summary>
    public enum EmbeddedResourceAssetsTrafoData
    {
        S2PToCm2500c_bin,
        S2PToCm25cg_bin,
    }

    /// <summary>
    /// The resources under Properties.
    /// </summary>
    public enum EmbeddedResourceProperties
    {
        NumberRangeResources_resx,
        Resources_resx,
        Resources_de_resx,
        Resources_es_resx,
        Resources_fr_resx,
        Resources_it_resx,
        Resources_ja_resx,
        Resources_ru_resx,
        Resources_zh_CN_resx,
        Resources_zh_resx,
    }
}
