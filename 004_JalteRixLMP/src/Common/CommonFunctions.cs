/*
 * Static helpers for network names and addresses, embedded images and icons, and string extension
 * checks. DNS and local-network lookups return null or an empty string when they throw, instead of
 * passing the exception on. Images come from embedded resources of a resource assembly loaded by
 * file name. GetIconName builds the resource name, GetIco and GetCountryIco turn a bitmap into an
 * Icon through IconFromBitmap, and GetImage scales through an ImageList.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using JalteRix.SharedComponents.ActiveDirectory;
using System.Drawing;
using System.Windows.Forms;

namespace JalteRix.LMP.Common
{
    public static class CommonFunctions
    {
        /// <summary>
        /// If the domain lookup fails, GetUserDomainFQDNName returns an empty string and the result
        /// starts with a bare backslash.
        /// </summary>
        public static string CurrentUser
        {
            get { return GetUserDomainFQDNName() + @"\" + Environment.UserName; }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Icon.FromHandle does not take ownership of the handle from GetHicon. The icon is
        /// therefore cloned into one that owns its own copy, and the original handle is destroyed
        /// in finally; returning tmp itself would leave it pointing at a destroyed handle.
        /// </summary>
        private static Icon IconFromBitmap(Bitmap bmp)
        {
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                using (Icon tmp = System.Drawing.Icon.FromHandle(hIcon))
                {
                    return (Icon)tmp.Clone();
                }
            }
            finally
            {
                DestroyIcon(hIcon);
            }
        }

        /// <summary>
        /// Returns the first IPv4 address in the order DNS gives them, or null when there is none
        /// or the lookup throws, for example for an unknown name.
        /// </summary>
        public static System.Net.IPAddress GetComputerIPv4Address(string ComputerName)
        {
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(ComputerName);
                if (ips != null && ips.Length > 0)
                {
                    foreach (IPAddress ip in ips)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            return ip;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Works like the IPv4 lookup but returns the first InterNetworkV6 address.
        /// </summary>
        public static System.Net.IPAddress GetComputerIPv6Address(string ComputerName)
        {
            try
            {
                IPAddress[] ips = Dns.GetHostAddresses(ComputerName);
                if (ips != null && ips.Length > 0)
                {
                    foreach (IPAddress ip in ips)
                    {
                        if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            return ip;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Cuts at the first period, so "pc01.corp.example" gives "pc01". A name with no period, or
        /// one that starts with a period, is returned unchanged; a null name ends in the catch and
        /// gives null.
        /// </summary>
        public static string GetComputerNetbiosName(string ComputerFQDN)
        {
            try
            {
                // if any period is in the name, return only the computer name
                if (ComputerFQDN.IndexOf(".") > 0)
                {
                    return ComputerFQDN.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries)[0];
                }
                else
                {
                    return ComputerFQDN;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Appends the machine's DNS domain to the host name unless the name already ends with it,
        /// comparing case-insensitively. Host "pc01" with domain "corp.local" gives
        /// "pc01.corp.local", while "PC01.CORP.LOCAL" stays as it is. Without a domain the bare
        /// host name is returned, and an error gives an empty string.
        /// </summary>
        public static string GetLocalFQDNName()
        {
            try
            {
                string DomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                string HostName = Dns.GetHostName();

                if (!string.IsNullOrEmpty(DomainName) 
                    && !HostName.ToLowerInvariant().EndsWith("." + DomainName.ToLowerInvariant()))
                {
                    HostName = HostName + "." + DomainName;
                }

                return HostName;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the host name of the DNS entry for the given name; a failed lookup gives an
        /// empty string rather than an exception.
        /// </summary>
        public static string GetComputerFQDNName(string ComputerName)
        {
            try
            {
                // Get host entry
                IPHostEntry oHostEntry = Dns.GetHostEntry(ComputerName);

                if (oHostEntry != null)
                {
                    return oHostEntry.HostName;
                }

                return string.Empty;
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Any exception from ADFunctions.BuildFQDN is swallowed and turned into an empty string.
        /// </summary>
        public static string GetUserDomainFQDNName()
        {
            try
            {
                return ADFunctions.BuildFQDN(Environment.UserDomainName);
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// LMPImages.None maps to "None.png" with no size. Any other member X with size "16" gives
        /// "Size16.X16.png", and callers put the Images resource namespace in front of it.
        /// </summary>
        private static string GetIconName(LMPImages LMPImage, string Size)
        {
            return (LMPImage == LMPImages.None) ? "None.png" : "Size" + Size + "." + LMPImage.ToString() + Size + ".png";
        }

        /// <summary>
        /// Always requests the 16-pixel flag. The bitmap is disposed after conversion because
        /// IconFromBitmap returns an independent clone; the result is null when no flag resource
        /// exists.
        /// </summary>
        public static System.Drawing.Icon GetCountryIco(string CountryName)
        {
            Icon Ico = null;

            Bitmap bmp = (Bitmap)GetCountryImage(CountryName, 16);

            if (bmp != null)
            {
                using (bmp)
                {
                    Ico = IconFromBitmap(bmp);
                }
            }

            return Ico;
        }

        /// <summary>
        /// The resource name uses the lower-cased country name, so "Name" and "name" find the same
        /// flag. A blank name or a missing resource gives null. Otherwise the bitmap is redrawn
        /// into a new ImageSize by ImageSize bitmap, which stretches sources that are not square.
        /// </summary>
        public static System.Drawing.Image GetCountryImage
            (string CountryName, int ImageSize)
        {
            Bitmap bmpReturn = null;

            if (!string.IsNullOrWhiteSpace(CountryName))
            {
                Stream FlagStream = Assembly.LoadFrom("RENRONIX.LMP.Resources.dll")
                    .GetManifestResourceStream("JalteRix.LMP.Resources.Images.Flags." + CountryName.ToLower() + ".png");

                if (FlagStream != null)
                {
                    bmpReturn = new Bitmap(FlagStream);
                }

                if (bmpReturn != null)
                {
                    bmpReturn = new Bitmap(bmpReturn, ImageSize, ImageSize);
                }
            }

            return bmpReturn;
        }

        /// <summary>
        /// Uses the 16-pixel size.
        /// </summary>
        public static System.Drawing.Icon GetIco(LMPImages LMPImage)
        {
            return GetIco(LMPImage, 16);
        }

        public static System.Drawing.Icon GetIco(LMPImages LMPImage, int ImageSize)
        {
            string IconName = GetIconName(LMPImage, ImageSize.ToString());
            Icon RetIcon = null;

            if (!string.IsNullOrWhiteSpace(IconName))
            {
                if(IconName.EndsWith(".ico"))
                {
                    RetIcon = new System.Drawing.Icon
                        (Assembly.LoadFrom("RENRONIX.LMP.Resources.dll")
                        .GetManifestResourceStream(
                        "JalteRix.LMP.Resources.Images." + IconName), ImageSize, ImageSize);
                }
                else if (IconName.EndsWith(".png"))
                {
                    // The PNG is read into a Bitmap and converted through IconFromBitmap. The
                    // using blocks dispose the stream and the bitmap, which the cloned icon no
                    // longer needs; a missing resource leaves the result null.
                    Stream IconStream = Assembly.LoadFrom("RENRONIX.LMP.Resources.dll")
                        .GetManifestResourceStream("JalteRix.LMP.Resources.Images." + IconName);

                    if (IconStream != null)
                    {
                        using (IconStream)
                        using (Bitmap bmp = new Bitmap(IconStream))
                        {
                            RetIcon = IconFromBitmap(bmp);
                        }
                    }
                }
            }

            return RetIcon;
        }

        public static System.Drawing.Image GetImage(LMPImages LMPImage, int ImageSize)
        {
            // Default Image Size
            string SizeStr = ImageSize.ToString();

            // Create an ImageList
            ImageList oRetList = new ImageList();

            // The resource size and the output size are chosen separately: 20 loads
            // "Size32.X32.png" and returns a 20x20 image, 24 and 32 load and return their own
            // size, and 48 looks for "Size48.X48.png" but returns 16x16.
            switch (ImageSize)
            {
                case 18:            // only available in 32x32!
                case 20:            // only available in 32x32!
                    SizeStr = "32";
                    oRetList.ImageSize = new Size(ImageSize, ImageSize);
                    break;
                case 24:
                case 32:
                    oRetList.ImageSize = new Size(ImageSize, ImageSize);
                    break;
                // Any other size, 16 included, is drawn at 16 by 16, while SizeStr keeps the
                // requested number for the resource name.
                default:
                    oRetList.ImageSize = new Size(16, 16);
                    break;
            }

            // Use 32-Bit Color depth
            oRetList.ColorDepth = ColorDepth.Depth32Bit;

            // Load Icon by Name
            string IconName = CommonFunctions.GetIconName(LMPImage, SizeStr);

            // Load Icon (old file format)
            if (IconName.IndexOf(".ico") > 9)
            {
                Icon ico = CommonFunctions.GetIco(LMPImage, ImageSize);

                if (ico != null)
                {
                    oRetList.Images.Add(ico.ToBitmap());
                    return oRetList.Images[0];
                }
            }
            else
            {

                // OR load the Icon as embedded .png resource
                Stream ImageSource = Assembly.LoadFrom("RENRONIX.LMP.Resources.dll")
                        .GetManifestResourceStream("JalteRix.LMP.Resources.Images." + IconName);

                // A missing resource makes GetManifestResourceStream return null, and the method
                // falls through to return null.
                if (ImageSource != null)
                {
                    var img = new Bitmap(ImageSource);

                    if (img != null)
                    {
                        // The ImageList was set to 32-bit depth, since its default depth would
                        // reduce colours and drop PNG transparency. Images[0] comes back drawn at
                        // the list's ImageSize, which is how sizes 18 and 20 get scaled down.
                        oRetList.Images.Add(img);
                        return oRetList.Images[0];
                    }
                }
            }

            return null;
        }

        public static System.Net.IPAddress GetIPv4Address(this string Address)
        {
            // Device Name or IP-Address with exactly three dots?
            if (string.IsNullOrWhiteSpace(Address)
                || Address.Split('.').Length != 4)
            {
                return null;
            }

            IPAddress ipaddr;
            if (IPAddress.TryParse(Address, out ipaddr))
            {
                if (ipaddr.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ipaddr;
                }
            }

            return null;
        }

        public static System.Net.IPAddress GetIPv6Address(this string Address)
        {
            // Device Name or IP-Address?
            if (string.IsNullOrWhiteSpace(Address))
            {
                return null;
            }

            IPAddress ipaddr;
            if (IPAddress.TryParse(Address, out ipaddr))
            {
                if (ipaddr.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return ipaddr;
                }
            }

            return null;
        }

        public static bool IsFQDNValid(this string CheckName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(CheckName))
                {
                    return false;
                }
                else
                {
                    return Regex.IsMatch(CheckName, @"(?=^.{1,254}$)(^(?:(?!\d+\.)[a-zA-Z0-9_\-]{1,63}\.?)+(?:[a-zA-Z]{2,})$)");
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// An address counts as valid exactly when GetIPv4Address returns one, so the same
        /// dotted-quad rule applies.
        /// </summary>
        public static bool IsIPv4AddressValid(this string Address)
        {
            return GetIPv4Address(Address) != null;
        }

        public static bool IsIPv6AddressValid(this string Address)
        {
            return GetIPv6Address(Address) != null;
        }
    }
}
