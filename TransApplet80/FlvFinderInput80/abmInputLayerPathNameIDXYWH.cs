namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// pathNameIDXYWH1 under the layer's name, kept with its owner.
    /// </summary>
    class abmInputLayerPathNameIDXYWH : pathNameIDXYWH1
    {
        FlvFinderInput80 p1;

        public abmInputLayerPathNameIDXYWH(FlvFinderInput80 a1)
        {
            p1 = a1;
        }
    }
}
