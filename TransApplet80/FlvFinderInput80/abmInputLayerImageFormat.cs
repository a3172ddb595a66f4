using System;

namespace Peldador.TransApplet80.FlvFinderInput80
{
    class abmInputLayerImageFormat
    {
        public abmInputLayerImageFormat()
        {
        }
        /// <summary>
        /// list of supported image formats
        /// </summary>
        /// <param name="sImageName"></param>
        /// <returns></returns>
        internal int getImageCode(string sImageName)
        {
            int o = -1;
            // Lower-casing makes ".FLV" match as well.
            string sTmp = sImageName.Trim().ToLower();

            //first do internet video format.
            if (sTmp.EndsWith(".flv"))
            {
                // Only ".flv" is accepted; every other extension gives -1.
                return 8;
            }
            return o;
        }

        /// <summary>
        /// Maps the older video extensions to codes 1 to 7; ".flv" is not among them.
        /// </summary>
        internal int getImageCode_old(string sImageName)
        {
            int o = -1;
            string sTmp = sImageName.Trim().ToLower();

            //first do internet video format.
            if (sTmp.EndsWith(".avi"))
            {
                return 1;
            }
            if (sTmp.EndsWith(".mpg"))
            {
                return 2;
            }
            if (sTmp.EndsWith(".wma"))
            {
                return 3;
            }
            if (sTmp.EndsWith(".mov"))
            {
                return 4;
            }
            //then do mpeg
            if (sTmp.EndsWith(".mpeg"))
            {
                return 5;
            }
            //now do wmv format.
            if (sTmp.EndsWith(".wmv"))
            {
                return 6;
            }

            //now include possibility of asx.
            if (sTmp.EndsWith(".asx"))
            {
                return 7;
            }


            return o;
        }


        /// <summary>
        /// check if the file is an image.
        /// </summary>
        /// <param name="sImageName"></param>
        /// <returns></returns>
        internal bool imageStatus(string sImageName)
        {
            int k = getImageCode(sImageName);
            // Any code of zero or more counts as a supported file; -1 means unsupported.
            if (k >= 0)
                return true;
            return false;
        }
    }
}
