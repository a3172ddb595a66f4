namespace Peldador.TransApplet80.FlvFinderInput80
{
    /// <summary>
    /// The long search folder: the video files of a folder and of all its sub-folders, one list a
    /// folder, browsed as one collapsed list.
    /// </summary>
    class abmInputLayerLongSearch
    {
        FlvFinderInput80 p1;

        public abmInputLayerLongSearch(FlvFinderInput80 a1)
        {
            p1 = a1;
        }
    }
}
