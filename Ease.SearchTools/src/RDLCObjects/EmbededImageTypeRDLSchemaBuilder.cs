/*
 * Reads an image file from disk and turns its raw bytes, base64-encoded, into an RDL
 * embedded-image element with a generated name and a MIME type taken from the format GDI+ detects.
 * All the work happens in the constructor, and the read-only properties expose the result
 * afterwards. If the file is missing, nothing is built: ImageStringCreated stays false,
 * EmbeddedImage stays null and ImageName is left unset.
 */
using Rdl = Ease.SearchTools.Objects.RDLObjects2008;
using System;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Imaging;

namespace Ease.SearchTools.RDLCObjects
{
    internal class EmbededImageTypeRDLSchemaBuilder
    {
        #region Variables
        /// <summary>
        /// Set only when the file exists, or later through the ImageName setter.
        /// </summary>
        private string _name;
        private string _clrImageName     = string.Empty;
        private string _mimeType         = string.Empty;
        private Rdl.EmbeddedImageType _embeddedImage = null;
        private bool   _imageStringCreated = false;

        #region Get, Set Properties

        public string ImageName
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ClrImageName
        {
            get { return _clrImageName;  }
        }

        public string MimeType
        {
            get { return _mimeType; }
        }

        public Rdl.EmbeddedImageType EmbeddedImage
        {
            get { return _embeddedImage;  }
        }

        public bool ImageStringCreated
        {
            get { return _imageStringCreated  ;  }
        }

        #endregion
        #endregion

        internal EmbededImageTypeRDLSchemaBuilder(string path,string name)
        {
            string   base64Image = string.Empty;
            FileInfo fileInfo        = new FileInfo(path);

            if (fileInfo.Exists)
            {
                Byte[] buffer          = null ;

                // Decoding the file is needed only to learn its format; a file GDI+ cannot read
                // throws here, out of the constructor.
                Image image = Image.FromFile(path);
                // The file's own bytes are embedded, so the base64 data matches the MIME type
                // recorded below whatever the format.
                buffer         = File.ReadAllBytes(path);
                base64Image = Convert.ToBase64String(buffer);

                _embeddedImage = new Rdl.EmbeddedImageType();
                // Every built image takes the next number from CurrentReporContext, so names such
                // as Image_3 stay distinct within one report context.
                _embeddedImage.Name  =string.Format("Image_{0}",CurrentReporContext.GetNextNo().ToString());
                // Items and ItemsElementName are parallel arrays: index 0 is the image data and
                // index 1 its MIME type, so both must keep this order, e.g. a PNG gives
                // "image/png".
                _embeddedImage.Items = new object[] { base64Image, string.Format("image/{0}", GetMimeName(image.RawFormat.Guid)) };
                _embeddedImage.ItemsElementName = new Rdl.ItemsChoiceType35[]{ Rdl.ItemsChoiceType35.ImageData , Rdl.ItemsChoiceType35.MIMEType};
                _mimeType = string.Format("image/{0}", GetMimeName(image.RawFormat.Guid)) ;
                image.Dispose();
                _clrImageName = _embeddedImage.Name  ;
                _name = name;
                _imageStringCreated = true;
            }
        }

        /// <summary>
        /// An unrecognised format GUID, such as an in-memory bitmap's, returns an empty string, so
        /// the caller's MIME type becomes just "image/".
        /// </summary>
        private string GetMimeName(System.Guid guid)
        {
            string _mimeName = string.Empty;
            if (guid.Equals(ImageFormat.Bmp.Guid))
                _mimeName = "bmp";
            else if (guid.Equals(ImageFormat.Gif.Guid))
                _mimeName = "gif";
            else if (guid.Equals(ImageFormat.Png.Guid))
                _mimeName = "png";
            else if (guid.Equals(ImageFormat.Jpeg.Guid))
                _mimeName = "jpeg";
            else if (guid.Equals(ImageFormat.Icon.Guid))
                _mimeName = "icon";
            else if (guid.Equals(ImageFormat.Emf.Guid))
                _mimeName = "emf";
            else if (guid.Equals(ImageFormat.Exif.Guid))
                _mimeName = "exif";
            else if (guid.Equals(ImageFormat.Tiff.Guid))
                _mimeName = "tiff";
            else if (guid.Equals(ImageFormat.Wmf.Guid))
                _mimeName = "wmf";

            return _mimeName;
        }
    }
}
