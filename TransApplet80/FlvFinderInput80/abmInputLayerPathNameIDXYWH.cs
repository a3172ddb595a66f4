namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// pathNameIDXYWH1 under the layer's name, kept with its owner.
    /// </summary>
    class abmInputLayerPathNameIDXYWH : pathNameIDXYWH1
    {
        FlvFinderInput80 owner;

        public abmInputLayerPathNameIDXYWH(FlvFinderInput80 owner1)
        {
            owner = owner1;
        }
    }
}
