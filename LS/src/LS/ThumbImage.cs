/*
 * Renders small JPEG avatar and asset thumbnails straight into the current HTTP response, and
 * keeps the rendered bitmaps in application-wide Hashtables so that later requests for the same
 * key only re-encode the cached image. Each Make* method follows the same path: derive a cache
 * key, set Content-Disposition, serve from cache under a lock if present, otherwise render, write
 * the JPEG with Content-Length, then store the bitmap in the cache, disposing any bitmap it
 * replaces. Metro tiles draw a white initial on a per-user colour that is read from or written to
 * htblusers, while the other methods scale and crop a file or byte array through NewthumbSize.
 * ResetUserImage evicts a user's metro entries so the next request redraws them. The Application
 * cache entries and their lock objects must already exist, since they are cast and locked without
 * a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Web;

namespace LS {
    internal static class ThumbImage {
        /// <summary>
        /// Serializes the read-modify-write of the shared colour dictionary in MakeMetroThumbnail,
        /// including the database lookup and palette choice, so concurrent requests assign colours
        /// one at a time.
        /// </summary>
        internal static object pics_lock = new object();

        /// <summary>
        /// Writes a tile showing the user's initial on the user's colour as a JPEG; half produces a
        /// tile half as wide. A user is identified either by domain and username or, with an empty
        /// domain, by userid.
        /// </summary>
        internal static void MakeMetroThumbnail(string username, string domain, int thumbsize, bool half, int userid = 0, string displayname = "") {
            // A size of zero falls back to 12 pixels; every thumbnail method repeats this default.
            if (thumbsize == 0) {
                thumbsize = 12;
            }
            domain = domain.ToLower();
            username = username.ToLower();
            // Key example: username "Ann", domain "", userid 7, size 40, half gives
            // "ann7-40_|ishalf|"; with domain "corp" and no half it would be "anncorp-40".
            // ResetUserImage rebuilds the same prefix to find these entries, so the two must
            // change together.
            string key = username + (domain == "" && userid != 0 ? userid.ToString() : domain) + "-" + thumbsize.ToString(CultureInfo.InvariantCulture) + (half ? "_|ishalf|" : "");
            string letter = "";
            // The initial comes from the display name when it has non-blank text, otherwise from
            // the username, upper-cased culture-invariantly.
            if (!string.IsNullOrEmpty(displayname.Trim())) {
                letter = displayname.Trim().Substring(0, 1).ToUpper(CultureInfo.InvariantCulture);
            } else if (!string.IsNullOrEmpty(username.Trim())) {
                letter = username.Trim().Substring(0, 1).ToUpper(CultureInfo.InvariantCulture);
            }
            // With no initial to draw, the default image is served through the helpdesk path
            // instead; the empty filename makes that method fall back to the default image, and
            // the image path also serves as its cache key.
            if (string.IsNullOrEmpty(letter)) {
                MakeHelpdeskuserthumbnail("", HttpContext.Current.Server.MapPath("~/images") + "\\winflower.png", thumbsize, new byte[0], HttpContext.Current.Server.MapPath("~/images") + "\\winflower.png", false);
                return;
            }
            // JPEG at quality 100 is used for both cached and freshly drawn output.
            ImageCodecInfo encoder = GetEncoder("image/jpeg");
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            // The attachment name is the display name with commas removed followed by the size,
            // e.g. display name "A, B" at size 40 gives "MetroA B40.jpg".
            HttpContext.Current.Response.AddHeader("Content-Disposition", "inline;Filename=\"Metro" + displayname.Replace(",", "") + thumbsize + ".jpg\"");
            Hashtable pictures = (Hashtable)HttpContext.Current.Application["metropictures"];
            // The cache is checked before the lock is taken; the lock then guards encoding the
            // shared Bitmap, because one cached Bitmap can be read by several requests.
            if (pictures.ContainsKey(key)) {
                lock (HttpContext.Current.Application["lock_metropictures"]) {
                    using (MemoryStream cached = new MemoryStream()) {
                        ((Bitmap)pictures[key]).Save(cached, encoder, parameters);
                        HttpContext.Current.Response.AddHeader("Content-Length", cached.Length.ToString(CultureInfo.InvariantCulture));
                        cached.WriteTo(HttpContext.Current.Response.OutputStream);
                        return;
                    }
                }
            }
            Color color;
            // The username "?" with no domain always gets black and skips both the colour map and
            // the database.
            if (domain == "" && username == "?") {
                color = ColorTranslator.FromHtml("#000000");
            } else {
                lock (pics_lock) {
                    Dictionary<string, string> colors;
                    // The colour map lives in Application state and is created on first use; it is
                    // stored back below so a newly created map is kept.
                    if (HttpContext.Current.Application["coloruserpictures"] != null) {
                        colors = (Dictionary<string, string>)HttpContext.Current.Application["coloruserpictures"];
                    } else {
                        colors = new Dictionary<string, string>();
                    }
                    string colorkey;
                    if (domain == "" && userid != 0) {
                        // The "|#" suffix keeps userid keys apart from "domain/username" keys in
                        // the same map.
                        colorkey = userid + "|#";
                        if (!colors.ContainsKey(colorkey)) {
                            DataTable table = DB.ExecuteDataset("SELECT metrocolor FROM htblusers WHERE userid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", userid) });
                            // A colour already stored in the database wins; an empty value counts
                            // as none.
                            if (table.Rows.Count > 0 && table.Rows[0]["metrocolor"].ToString() != "") {
                                colors[colorkey] = table.Rows[0]["metrocolor"].ToString();
                            } else {
                                // Otherwise a palette colour is picked from how many users are
                                // already mapped: for a palette of length 10, the first new user
                                // gets (0+9)%10 = 9, the next (1+9)%10 = 0, then 1, and so on. The
                                // choice is written to htblusers so it persists beyond the
                                // in-memory map.
                                int index = (colors.Count + (LSColors.MetrocolorsUsers().Length - 1)) % LSColors.MetrocolorsUsers().Length;
                                colors[colorkey] = "#" + LSColors.MetrocolorsUsers()[index];
                                DB.ExecuteNonQuery("UPDATE htblusers SET metrocolor = @p1 WHERE userid = @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", "#" + LSColors.MetrocolorsUsers()[index]), DB.NewDBParameter("@p2", userid) });
                            }
                        }
                    } else {
                        colorkey = domain + "/" + username;
                        if (!colors.ContainsKey(colorkey)) {
                            DataTable table = DB.ExecuteDataset("SELECT metrocolor FROM htblusers WHERE username = @p1 AND userdomain = @p2", new IDbDataParameter[] { DB.NewDBParameter("@p1", username), DB.NewDBParameter("@p2", domain) });
                            if (table.Rows.Count > 0 && table.Rows[0]["metrocolor"].ToString() != "") {
                                colors[colorkey] = table.Rows[0]["metrocolor"].ToString();
                            } else {
                                int index = (colors.Count + (LSColors.MetrocolorsUsers().Length - 1)) % LSColors.MetrocolorsUsers().Length;
                                colors[colorkey] = "#" + LSColors.MetrocolorsUsers()[index];
                                DB.ExecuteNonQuery("UPDATE htblusers SET metrocolor = @p1 WHERE userdomain = @p2 AND username = @p3", new IDbDataParameter[] { DB.NewDBParameter("@p1", "#" + LSColors.MetrocolorsUsers()[index]), DB.NewDBParameter("@p2", domain), DB.NewDBParameter("@p3", username) });
                            }
                        }
                    }
                    // Both the database value and the palette value are parsed here as HTML colour
                    // strings.
                    color = ColorTranslator.FromHtml(colors[colorkey]);
                    HttpContext.Current.Application["coloruserpictures"] = colors;
                }
            }
            // Example: thumbsize 40 with half gives a 20×40 bitmap and a 13-point Tahoma font
            // (40/3 in integer division); without half it is 40×40 with a 20-point font.
            Bitmap bitmap = new Bitmap(thumbsize / (half ? 2 : 1), thumbsize);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(color);
            Font font = new Font("Tahoma", thumbsize / (half ? 3 : 2), FontStyle.Regular);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // The layout rectangle matches the bitmap, and centre alignment on both axes places
            // the letter in the middle.
            graphics.DrawString(letter, font, Brushes.White, new RectangleF(0f, 0f, thumbsize / (half ? 2 : 1), thumbsize), format);
            using (MemoryStream output = new MemoryStream()) {
                bitmap.Save(output, encoder, parameters);
                HttpContext.Current.Response.AddHeader("Content-Length", output.Length.ToString(CultureInfo.InvariantCulture));
                output.WriteTo(HttpContext.Current.Response.OutputStream);
            }
            // The new bitmap is handed to the cache, not disposed; an entry another request added
            // meanwhile for the same key is disposed and replaced.
            lock (HttpContext.Current.Application["lock_metropictures"]) {
                if (pictures.ContainsKey(key)) {
                    ((Bitmap)pictures[key]).Dispose();
                    pictures.Remove(key);
                }
                pictures.Add(key, bitmap);
            }
            // Only the drawing helpers are released here, because the bitmap now belongs to the
            // cache.
            graphics.Dispose();
            font.Dispose();
            format.Dispose();
        }

        /// <summary>
        /// Writes a thumbnail from either the given bytes or an image file, falling back to
        /// defaultImage; half yields a strip half as wide. picturename names the download and keys
        /// entries built from bytes.
        /// </summary>
        internal static void Makethumbnail(string filename, string defaultImage, int thumbsize, byte[] data, string picturename, bool half, bool adforce = false) {
            if (thumbsize == 0) {
                thumbsize = 12;
            }
            bool fromData = false;
            string halfSuffix = half ? "_|ishalf|" : "";
            string key;
            // Because | binds tighter than &&, this reads data.Length != 0 &&
            // (!File.Exists(filename) | adforce): stored bytes are used when present and either
            // the file is missing or adforce is set. The non-short-circuit | also means
            // File.Exists runs even when adforce is true.
            if (data.Length != 0 && !File.Exists(filename) | adforce) {
                key = picturename + "-" + thumbsize.ToString(CultureInfo.InvariantCulture);
                fromData = true;
            } else {
                // Without usable bytes, a missing file or adforce switches to the default image,
                // so every user without a picture shares one cache entry keyed by the default
                // path.
                if (!File.Exists(filename) | adforce) {
                    filename = defaultImage;
                }
                key = filename.ToLowerInvariant() + "-" + thumbsize.ToString(CultureInfo.InvariantCulture);
            }
            // The half suffix keeps full and half variants of the same size in separate entries.
            key += halfSuffix;
            ImageCodecInfo encoder = GetEncoder("image/jpeg");
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            HttpContext.Current.Response.AddHeader("Content-Disposition", "inline;Filename=\"" + picturename + thumbsize + ".jpg\"");
            Hashtable pictures = (Hashtable)HttpContext.Current.Application["userpictures"];
            // Same pattern as the metro cache: look up first, then encode the shared bitmap under
            // the userpictures lock.
            if (pictures.ContainsKey(key)) {
                lock (HttpContext.Current.Application["lock_userpictures"]) {
                    using (MemoryStream cached = new MemoryStream()) {
                        ((Bitmap)pictures[key]).Save(cached, encoder, parameters);
                        HttpContext.Current.Response.AddHeader("Content-Length", cached.Length.ToString(CultureInfo.InvariantCulture));
                        cached.WriteTo(HttpContext.Current.Response.OutputStream);
                        return;
                    }
                }
            }
            Image source;
            if (fromData) {
                // The MemoryStream stays open because GDI+ needs the stream for the lifetime of an
                // Image loaded from it.
                MemoryStream dataStream = new MemoryStream(data);
                source = Image.FromStream(dataStream);
            } else {
                source = Image.FromFile(filename);
            }
            // First pass scales so the shorter side equals thumbsize, drawing onto white so that
            // transparent areas come out white in the JPEG.
            Size size = NewthumbSize(source.Width, source.Height, thumbsize);
            Bitmap scaled = new Bitmap(size.Width, size.Height);
            Graphics scaledGraphics = Graphics.FromImage(scaled);
            scaledGraphics.Clear(Color.White);
            scaledGraphics.SmoothingMode = SmoothingMode.HighQuality;
            scaledGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            scaledGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            scaledGraphics.CompositingQuality = CompositingQuality.HighQuality;
            scaledGraphics.DrawImage(source, 0, 0, scaled.Width, scaled.Height);
            int sourceWidth = source.Width;
            int sourceHeight = source.Height;
            // The scaled bitmap is round-tripped through JPEG and reloaded, and the crop below
            // reads from the reloaded copy.
            Stream scaledStream = new MemoryStream();
            scaled.Save(scaledStream, encoder, parameters);
            Image scaledImage = Image.FromStream(scaledStream);
            // For half, the crop starts at x = thumbsize/4 and is thumbsize/2 wide: for thumbsize
            // 40 that is columns 10 to 29 over the full height of 40. Otherwise it covers the
            // whole thumbsize square.
            Rectangle crop = new Rectangle(new Point(half ? thumbsize / 4 : 0, 0), new Size(thumbsize / (half ? 2 : 1), thumbsize));
            Bitmap thumb = new Bitmap(crop.Width, crop.Height);
            int offset = 0;
            double ratio = 0d;
            // Landscape sources are centred: for a 300×200 source and a 40-pixel thumb, ratio =
            // 200/40 = 5, the scaled width is 300/5 = 60, and offset = 60/2 − 40/2 = 10, so
            // drawing at −10 trims 10 pixels from each side. Portrait and square sources keep
            // offset 0 and lose their bottom overflow instead.
            if (sourceWidth > sourceHeight) {
                ratio = sourceHeight / (double)thumb.Width;
                offset = (int)(sourceWidth / ratio / 2d) - thumb.Width / 2;
            }
            Graphics thumbGraphics = Graphics.FromImage(thumb);
            thumbGraphics.Clear(Color.White);
            thumbGraphics.SmoothingMode = SmoothingMode.HighQuality;
            thumbGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            thumbGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            thumbGraphics.CompositingQuality = CompositingQuality.HighQuality;
            // Half mode copies the crop strip and ignores offset, so for landscape sources the
            // strip is measured from the left edge of the scaled image rather than from its
            // centre.
            if (half) {
                thumbGraphics.DrawImage(scaledImage, new Rectangle(0, 0, thumb.Width, thumb.Height), crop, GraphicsUnit.Pixel);
            } else {
                thumbGraphics.DrawImage(scaledImage, -offset, 0);
            }
            using (MemoryStream output = new MemoryStream()) {
                thumb.Save(output, encoder, parameters);
                HttpContext.Current.Response.AddHeader("Content-Length", output.Length.ToString(CultureInfo.InvariantCulture));
                output.WriteTo(HttpContext.Current.Response.OutputStream);
            }
            // Thumbnails whose path contains "(temp)" are sent but not cached, so a temporary
            // picture never occupies the key; in the byte-array case this tests the original
            // filename argument.
            if (filename.IndexOf("(temp)") == -1) {
                lock (HttpContext.Current.Application["lock_userpictures"]) {
                    if (pictures.ContainsKey(key)) {
                        ((Bitmap)pictures[key]).Dispose();
                        pictures.Remove(key);
                    }
                    pictures.Add(key, thumb);
                }
            }
            // Cleanup runs only after the response is written; the source, the scaled copies and
            // the graphics objects are released, while thumb stays alive in the cache.
            scaledGraphics.Dispose();
            thumbGraphics.Dispose();
            scaledImage.Dispose();
            source.Dispose();
            scaled.Dispose();
        }

        /// <summary>
        /// Returns a size whose shorter side equals currentsize while keeping the aspect ratio.
        /// Example: 300×200 with 40 gives factor 0.2 and 60×40; 150×600 with 40 gives factor 40/150
        /// and 40×160. Convert.ToInt32 rounds to nearest with ties to even, and a zero width or
        /// height divides by zero.
        /// </summary>
        private static Size NewthumbSize(int currentwidth, int currentheight, int currentsize) {
            decimal factor;
            if (currentheight < currentwidth) {
                factor = currentsize / (decimal)currentheight;
            } else {
                factor = currentsize / (decimal)currentwidth;
            }
            return new Size(Convert.ToInt32(currentwidth * factor), Convert.ToInt32(currentheight * factor));
        }

        /// <summary>
        /// Finds an installed encoder by MIME type, ignoring case; returns null when none matches,
        /// and every caller passes the result straight to Bitmap.Save.
        /// </summary>
        private static ImageCodecInfo GetEncoder(string mimeType) {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders()) {
                if (codec.MimeType.ToLowerInvariant() == mimeType.ToLowerInvariant()) {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Asset variant with no half mode and no byte-array source; the key is the file path, or
        /// default image path, plus size, so one cached thumbnail serves every asset pointing at
        /// the same file.
        /// </summary>
        internal static void MakeAssetthumbnail(string filename, string defaultImage, int thumbsize, byte[] data, string picturename) {
            if (thumbsize == 0) {
                thumbsize = 12;
            }
            if (!File.Exists(filename)) {
                filename = defaultImage;
            }
            string key = filename.ToLowerInvariant() + "-" + thumbsize.ToString(CultureInfo.InvariantCulture);
            ImageCodecInfo encoder = GetEncoder("image/jpeg");
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            HttpContext.Current.Response.AddHeader("Content-Disposition", "inline;Filename=\"" + picturename + thumbsize + ".jpg\"");
            Hashtable pictures = (Hashtable)HttpContext.Current.Application["assetpictures"];
            if (pictures.ContainsKey(key)) {
                // Here the Hashtable itself is the lock object rather than a separate lock entry,
                // and every lock in this method uses that same object.
                lock (HttpContext.Current.Application["assetpictures"]) {
                    using (MemoryStream cached = new MemoryStream()) {
                        ((Bitmap)pictures[key]).Save(cached, encoder, parameters);
                        HttpContext.Current.Response.AddHeader("Content-Length", cached.Length.ToString(CultureInfo.InvariantCulture));
                        cached.WriteTo(HttpContext.Current.Response.OutputStream);
                        return;
                    }
                }
            }
            Image source = Image.FromFile(filename);
            int sourceWidth = source.Width;
            int sourceHeight = source.Height;
            Size size = NewthumbSize(source.Width, source.Height, thumbsize);
            Bitmap scaled = new Bitmap(size.Width, size.Height);
            Graphics scaledGraphics = Graphics.FromImage(scaled);
            scaledGraphics.Clear(Color.White);
            scaledGraphics.SmoothingMode = SmoothingMode.HighQuality;
            scaledGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            scaledGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            scaledGraphics.CompositingQuality = CompositingQuality.HighQuality;
            scaledGraphics.DrawImage(source, 0, 0, scaled.Width, scaled.Height);
            Stream scaledStream = new MemoryStream();
            scaled.Save(scaledStream, encoder, parameters);
            Image scaledImage = Image.FromStream(scaledStream);
            Rectangle crop = new Rectangle(new Point(0, 0), new Size(thumbsize, thumbsize));
            // Thumb is not cleared first; the scaled image drawn at −offset spans the square
            // because its shorter side equals thumbsize.
            Bitmap thumb = new Bitmap(crop.Width, crop.Height);
            int offset = 0;
            double ratio = 0d;
            if (sourceWidth > sourceHeight) {
                ratio = sourceHeight / (double)thumb.Width;
                offset = (int)(sourceWidth / ratio / 2d) - thumb.Width / 2;
            }
            Graphics thumbGraphics = Graphics.FromImage(thumb);
            thumbGraphics.SmoothingMode = SmoothingMode.HighQuality;
            thumbGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            thumbGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            thumbGraphics.CompositingQuality = CompositingQuality.HighQuality;
            thumbGraphics.DrawImage(scaledImage, -offset, 0);
            // Here the thumb is sent before it is cached. Once cached it can be reached by other
            // requests.
            using (MemoryStream output = new MemoryStream()) {
                // Encoding is done under the same lock that guards cache access.
                lock (HttpContext.Current.Application["assetpictures"]) {
                    thumb.Save(output, encoder, parameters);
                }
                HttpContext.Current.Response.AddHeader("Content-Length", output.Length.ToString(CultureInfo.InvariantCulture));
                output.WriteTo(HttpContext.Current.Response.OutputStream);
            }
            // Same "(temp)" exclusion as for user pictures.
            if (filename.IndexOf("(temp)") == -1) {
                lock (HttpContext.Current.Application["assetpictures"]) {
                    if (pictures.ContainsKey(key)) {
                        ((Bitmap)pictures[key]).Dispose();
                        pictures.Remove(key);
                    }
                    pictures.Add(key, thumb);
                }
            }
            scaledStream.Dispose();
            scaledGraphics.Dispose();
            thumbGraphics.Dispose();
            source.Dispose();
            scaled.Dispose();
        }

        /// <summary>
        /// Scales and crops an image file, or defaultImage when the file is missing, as
        /// Makethumbnail does, caching in hduserpictures. The key depends only on picturename, size
        /// and half, not on the file, so different images need different picture names.
        /// </summary>
        internal static void MakeHelpdeskuserthumbnail(string filename, string defaultImage, int thumbsize, byte[] data, string picturename, bool half) {
            if (thumbsize == 0) {
                thumbsize = 12;
            }
            // The key is built before the filename fallback, so a missing file still caches under
            // picturename.
            string key = picturename + "-" + thumbsize.ToString(CultureInfo.InvariantCulture) + (half ? "_|ishalf|" : "");
            if (!File.Exists(filename)) {
                filename = defaultImage;
            }
            ImageCodecInfo encoder = GetEncoder("image/jpeg");
            EncoderParameters parameters = new EncoderParameters(1);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            HttpContext.Current.Response.AddHeader("Content-Disposition", "inline;Filename=\"" + picturename + thumbsize + ".jpg\"");
            Hashtable pictures = (Hashtable)HttpContext.Current.Application["hduserpictures"];
            if (pictures.ContainsKey(key)) {
                lock (HttpContext.Current.Application["lock_hduserpictures"]) {
                    using (MemoryStream cached = new MemoryStream()) {
                        ((Bitmap)pictures[key]).Save(cached, encoder, parameters);
                        HttpContext.Current.Response.AddHeader("Content-Length", cached.Length.ToString(CultureInfo.InvariantCulture));
                        cached.WriteTo(HttpContext.Current.Response.OutputStream);
                        return;
                    }
                }
            }
            Image source = Image.FromFile(filename);
            Size size = NewthumbSize(source.Width, source.Height, thumbsize);
            Bitmap scaled = new Bitmap(size.Width, size.Height);
            Graphics scaledGraphics = Graphics.FromImage(scaled);
            scaledGraphics.Clear(Color.White);
            scaledGraphics.SmoothingMode = SmoothingMode.HighQuality;
            scaledGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            scaledGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            scaledGraphics.CompositingQuality = CompositingQuality.HighQuality;
            scaledGraphics.DrawImage(source, 0, 0, scaled.Width, scaled.Height);
            int sourceWidth = source.Width;
            int sourceHeight = source.Height;
            Stream scaledStream = new MemoryStream();
            scaled.Save(scaledStream, encoder, parameters);
            Image scaledImage = Image.FromStream(scaledStream);
            Rectangle crop = new Rectangle(new Point(half ? thumbsize / 4 : 0, 0), new Size(thumbsize / (half ? 2 : 1), thumbsize));
            Bitmap thumb = new Bitmap(crop.Width, crop.Height);
            int offset = 0;
            double ratio = 0d;
            // Same centring arithmetic as in Makethumbnail.
            if (sourceWidth > sourceHeight) {
                ratio = sourceHeight / (double)thumb.Width;
                offset = (int)(sourceWidth / ratio / 2d) - thumb.Width / 2;
            }
            Graphics thumbGraphics = Graphics.FromImage(thumb);
            thumbGraphics.Clear(Color.White);
            thumbGraphics.SmoothingMode = SmoothingMode.HighQuality;
            thumbGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            thumbGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            thumbGraphics.CompositingQuality = CompositingQuality.HighQuality;
            if (half) {
                thumbGraphics.DrawImage(scaledImage, new Rectangle(0, 0, thumb.Width, thumb.Height), crop, GraphicsUnit.Pixel);
            } else {
                thumbGraphics.DrawImage(scaledImage, -offset, 0);
            }
            using (MemoryStream output = new MemoryStream()) {
                thumb.Save(output, encoder, parameters);
                HttpContext.Current.Response.AddHeader("Content-Length", output.Length.ToString(CultureInfo.InvariantCulture));
                output.WriteTo(HttpContext.Current.Response.OutputStream);
            }
            // There is no "(temp)" check here; every rendered thumbnail is cached.
            lock (HttpContext.Current.Application["lock_hduserpictures"]) {
                if (pictures.ContainsKey(key)) {
                    ((Bitmap)pictures[key]).Dispose();
                    pictures.Remove(key);
                }
                pictures.Add(key, thumb);
            }
            scaledGraphics.Dispose();
            thumbGraphics.Dispose();
            scaledStream.Dispose();
            scaled.Dispose();
            scaledImage.Dispose();
            source.Dispose();
        }

        /// <summary>
        /// Returns a width×height bitmap holding a rounded rectangle filled with a vertical
        /// gradient from color to color2 and outlined in color2; both colours are hex strings
        /// without '#'. The caller owns the returned bitmap.
        /// </summary>
        internal static Bitmap MakeColoredImage(string color, string color2, int width = 16, int height = 16) {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                using (Pen pen = new Pen(ColorTranslator.FromHtml("#" + color2))) {
                    DrawRoundedRectangle(graphics, new Rectangle(0, 0, width, height), 6, pen, ColorTranslator.FromHtml("#" + color));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Bounds shrink by the pen width rounded up on every side so the outline stays inside: a
        /// 16×16 rectangle with a 1-pixel pen becomes (1,1,14,14). Each corner arc sits in a
        /// CornerRadius-sized square, so the visible radius is half of CornerRadius, and the
        /// caller's pen gets round caps.
        /// </summary>
        private static void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor) {
            int strokeOffset = Convert.ToInt32(Math.Ceiling((double)DrawPen.Width));
            Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
            DrawPen.StartCap = LineCap.Round;
            DrawPen.EndCap = LineCap.Round;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180f, 90f);
            path.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270f, 90f);
            path.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0f, 90f);
            path.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90f, 90f);
            path.CloseAllFigures();
            // The gradient rectangle starts at (0,0) with the shrunken size and, at 90 degrees,
            // runs top to bottom from FillColor to the pen colour; filling before outlining keeps
            // the outline on top.
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, Bounds.Width, Bounds.Height), FillColor, DrawPen.Color, 90f)) {
                gfx.FillPath(brush, path);
            }
            gfx.DrawPath(DrawPen, path);
        }

        /// <summary>
        /// Marks a user's picture as changed: bumps per-user counters, evicts that user's metro
        /// tiles and clears the ticket mosaic map. Colours in coloruserpictures and htblusers are
        /// left alone, so a redrawn tile keeps its colour.
        /// </summary>
        internal static void ResetUserImage(string domain = "", string username = "", int userid = 0) {
            HttpContext context = HttpContext.Current;
            if (context.Application["UserThumbnailVersions"] == null) {
                context.Application["UserThumbnailVersions"] = new Dictionary<string, int>();
            }
            Dictionary<string, int> versions = (Dictionary<string, int>)context.Application["UserThumbnailVersions"];
            if (!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(username)) {
                if (versions.ContainsKey(domain + "\\" + username)) {
                    versions[domain + "\\" + username]++;
                } else {
                    versions.Add(domain + "\\" + username, 1);
                }
            }
            if (userid != 0) {
                if (versions.ContainsKey(userid.ToString())) {
                    versions[userid.ToString()]++;
                } else {
                    versions.Add(userid.ToString(), 1);
                }
            }
            // Metro eviction needs a username plus either a domain or a userid; with a userid
            // alone nothing is evicted here.
            if (!string.IsNullOrEmpty(username)) {
                if (!string.IsNullOrEmpty(domain) || userid != 0) {
                    // Rebuilds the prefix of the MakeMetroThumbnail key. Matching is by substring,
                    // so every size and half variant for the user is removed, along with any other
                    // key that happens to contain the same text.
                    string userkey = username.ToLower() + (domain == "" && userid != 0 ? userid.ToString() : domain.ToLower());
                    lock (HttpContext.Current.Application["lock_metropictures"]) {
                        Hashtable pictures = (Hashtable)HttpContext.Current.Application["metropictures"];
                        // Keys are collected first and removed afterwards because a Hashtable
                        // cannot be changed while it is being enumerated.
                        List<string> toRemove = new List<string>();
                        foreach (DictionaryEntry entry in pictures) {
                            if (entry.Key.ToString().IndexOf(userkey) > -1) {
                                toRemove.Add(entry.Key.ToString());
                            }
                        }
                        foreach (string removeKey in toRemove) {
                            pictures.Remove(removeKey);
                        }
                        HttpContext.Current.Application["metropictures"] = pictures;
                    }
                }
            }
            // The ticket mosaic map is replaced with an empty one on every call, whichever user
            // was given.
            lock (context.Application["lock_ticketmozaiek"]) {
                context.Application["ticketmozaiek"] = new Dictionary<int, string[]>();
            }
        }
    }
}
