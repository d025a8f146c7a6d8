using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using LS.Enums;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace LS
{
    /// <summary>
    /// QRCodes.aspx and exportlicenses.aspx: the QR codes of the assets the asset actions' QR code dialogs chose
    /// (LS.WS.AssetActions keeps them in the session), as JPG images or a PDF sheet of labels, and the licence export.
    /// </summary>
    public static partial class General
    {
        /// <summary>JPG: one asset's code as an image, several as a zip of images (type, color, size, showname).</summary>
        public static void QRCodesSingle()
        {
            HttpContext context = HttpContext.Current;
            DataTable assets = QRCodeAssets();
            int size = Math.Max(50, Math.Min(2000, int.TryParse(context.Request["size"], out int s) ? s : 200));
            bool showName = context.Request["showname"] == "1";
            Color color = QRCodeColor();

            context.Response.Clear();
            if (assets.Rows.Count == 1)
            {
                context.Response.ContentType = "image/jpeg";
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + QRCodeFileName(assets.Rows[0]) + ".jpg\"");
                WriteQRCodeImage(assets.Rows[0], size, showName, color, context.Response.OutputStream);
            }
            else
            {
                context.Response.ContentType = "application/zip";
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"QRCodes.zip\"");
                using (var buffer = new MemoryStream())
                {
                    using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
                        foreach (DataRow asset in assets.Rows)
                            using (Stream entry = zip.CreateEntry(QRCodeFileName(asset) + ".jpg").Open())
                                WriteQRCodeImage(asset, size, showName, color, entry);
                    buffer.WriteTo(context.Response.OutputStream);
                }
            }
            context.Response.End();
        }

        /// <summary>
        /// PDF: a sheet of labels (type, orientation, document = columns x rows, color, papertype, url = encode the
        /// asset's page address rather than its title, textalign, titleposition).
        /// </summary>
        public static void QRCodes()
        {
            HttpContext context = HttpContext.Current;
            DataTable assets = QRCodeAssets();
            string[] layout = (context.Request["document"] ?? "3x8").Split('x');
            int columns = Math.Max(1, int.TryParse(layout[0], out int c) ? c : 3);
            int rows = Math.Max(1, layout.Length > 1 && int.TryParse(layout[1], out int r) ? r : 8);
            bool url = context.Request["url"] == "1";
            bool titleTop = context.Request["titleposition"] == "top";
            XStringFormat align = context.Request["textalign"] == "left" ? XStringFormats.TopLeft
                : context.Request["textalign"] == "right" ? XStringFormats.TopRight : XStringFormats.TopCenter;
            Color color = QRCodeColor();

            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            var document = new PdfDocument();
            var font = new XFont("Arial", 8);
            PdfPage page = null;
            XGraphics graphics = null;
            for (int i = 0; i < assets.Rows.Count; i++)
            {
                if (i % (columns * rows) == 0)
                {
                    graphics?.Dispose();
                    page = document.AddPage();
                    page.Size = context.Request["papertype"] == "Letter" ? PdfSharp.PageSize.Letter : PdfSharp.PageSize.A4;
                    page.Orientation = context.Request["orientation"] == "landscape" ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                    graphics = XGraphics.FromPdfPage(page);
                }
                DataRow asset = assets.Rows[i];
                int slot = i % (columns * rows);
                double cellWidth = page.Width.Point / columns, cellHeight = page.Height.Point / rows;
                double x = slot % columns * cellWidth, y = slot / columns * cellHeight;
                double side = Math.Max(10, Math.Min(cellWidth, cellHeight - 14) - 8);
                string title = QRCodeTitle(asset);
                using (var image = new MemoryStream())
                {
                    using (Bitmap code = QRCodeBitmap(url ? AssetPageUrl(asset) : title, (int)side * 4, color))
                        code.Save(image, ImageFormat.Png);
                    image.Position = 0;
                    using (XImage picture = XImage.FromStream(image))
                        graphics.DrawImage(picture, x + (cellWidth - side) / 2, y + (titleTop ? 16 : 4), side, side);
                }
                graphics.DrawString(title, font, new XSolidBrush(XColor.FromArgb(color.ToArgb())),
                    new XRect(x + 4, titleTop ? y + 4 : y + side + 6, cellWidth - 8, 12), align);
            }
            graphics?.Dispose();

            context.Response.Clear();
            context.Response.ContentType = "application/pdf";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"QRCodes.pdf\"");
            using (var buffer = new MemoryStream())
            {
                document.Save(buffer, false);
                buffer.WriteTo(context.Response.OutputStream);
            }
            context.Response.End();
        }

        /// <summary>The chosen assets (id, name, serial number); with none chosen the page answers the dialogs' warning.</summary>
        static DataTable QRCodeAssets()
        {
            var ids = HttpContext.Current.Session[LS.WS.AssetActions.QRCodeAssetsKey] as List<int>;
            if (ids == null || ids.Count == 0)
            {
                HttpContext.Current.Response.Write("No Assets selected.");
                HttpContext.Current.Response.End();
            }
            // One parameter per id: the ids are numbers the session holds, never text of the request.
            var parameters = ids.Select((id, i) => DB.NewDBParameter("@a" + i, id)).ToArray();
            return DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssetCustom.Serialnumber FROM tblAssets
                LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                WHERE tblAssets.AssetID IN (" + string.Join(", ", parameters.Select(p => p.ParameterName)) + ") ORDER BY tblAssets.AssetName", parameters);
        }

        /// <summary>The label under or over the code: the asset's name, serial number or id ("type").</summary>
        static string QRCodeTitle(DataRow asset)
        {
            switch (HttpContext.Current.Request["type"])
            {
                case "serial": return asset["Serialnumber"].ToString();
                case "assetid": return asset["AssetID"].ToString();
                default: return asset["AssetName"].ToString();
            }
        }

        static string QRCodeFileName(DataRow asset)
        {
            string name = string.Join("_", QRCodeTitle(asset).Split(Path.GetInvalidFileNameChars()));
            return name == "" ? asset["AssetID"].ToString() : name;
        }

        static string AssetPageUrl(DataRow asset)
        {
            Uri request = HttpContext.Current.Request.Url;
            return request.GetLeftPart(UriPartial.Authority) + PathPrefix() + "asset.aspx?AssetID=" + asset["AssetID"];
        }

        static Color QRCodeColor()
        {
            Color color = Color.FromName(HttpContext.Current.Request["color"] ?? "black");
            return color.IsKnownColor ? color : Color.Black;
        }

        static Bitmap QRCodeBitmap(string text, int size, Color color)
        {
            BitMatrix matrix = new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, size, size,
                new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 1 }, { EncodeHintType.CHARACTER_SET, "UTF-8" } });
            var bitmap = new Bitmap(matrix.Width, matrix.Height);
            for (int x = 0; x < matrix.Width; x++)
                for (int y = 0; y < matrix.Height; y++)
                    bitmap.SetPixel(x, y, matrix[x, y] ? color : Color.White);
            return bitmap;
        }

        /// <summary>The code of the asset's page address, its title under it when asked.</summary>
        static void WriteQRCodeImage(DataRow asset, int size, bool showName, Color color, Stream output)
        {
            int textHeight = showName ? Math.Max(14, size / 10) : 0;
            using (Bitmap code = QRCodeBitmap(AssetPageUrl(asset), size, color))
            using (var image = new Bitmap(size, size + textHeight))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(code, 0, 0, size, size);
                if (showName)
                    using (var font = new Font(FontFamily.GenericSansSerif, textHeight * 0.6f, GraphicsUnit.Pixel))
                    using (var brush = new SolidBrush(color))
                        graphics.DrawString(QRCodeTitle(asset), font, brush, new RectangleF(0, size, size, textHeight),
                            new StringFormat { Alignment = StringAlignment.Center });
                using (var buffer = new MemoryStream())
                {
                    image.Save(buffer, ImageFormat.Jpeg);
                    buffer.WriteTo(output);
                }
            }
        }

        /// <summary>PDFsharp's fonts off Windows: the machine's sans-serif TrueType font (DejaVu Sans where installed).</summary>
        sealed class SystemFontResolver : IFontResolver
        {
            static readonly string FontFile = new[] { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", @"C:\Windows\Fonts\arial.ttf" }.FirstOrDefault(File.Exists)
                ?? (Directory.Exists("/usr/share/fonts") ? Directory.EnumerateFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).FirstOrDefault() : null);

            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo("sans");

            public byte[] GetFont(string faceName) => File.ReadAllBytes(FontFile);
        }

        /// <summary>
        /// The licence export: the installation's key and agent licences as a text file. It stays behind the licence
        /// check: a key that is not valid (there is none without a licence) exports nothing and answers the product
        /// key's error.
        /// </summary>
        public static void ExportLicense()
        {
            HttpContext context = HttpContext.Current;
            var license = (License)Controllers.CacheController.GetFromCache(CacheItem.License);
            if (license == null || license.Status != LicenseStatus.ValidKey)
            {
                context.Response.Write(new LS.WS.Exclude.JsReturnObject { Error = true, Emsg = "There is no valid license key to export." }.GetJson());
                return;
            }
            context.Response.Clear();
            context.Response.ContentType = "text/plain";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"licenses.txt\"");
            context.Response.Write(license.Key + "\r\n");
            foreach (var agentLicense in new Controllers.LicenseController().GetAllAgentLicenses())
                context.Response.Write(agentLicense.Value + "\r\n");
            context.Response.End();
        }
    }
}
