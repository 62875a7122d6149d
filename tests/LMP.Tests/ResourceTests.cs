using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using JalteRix.LMP.Common;
using Xunit;

namespace LMP.Tests
{
    /// <summary>
    /// The texts, images and flags that the programs load by name from RENRONIX.LMP.Resources: the
    /// sets as 002's APIAccess and MasterFunctions open them, the images and flags through 004's
    /// CommonFunctions, which loads the assembly from the current directory, the programs' folder.
    /// </summary>
    public class ResourceTests
    {
        private static ResourceManager Open(string Set)
        {
            return new ResourceManager("JalteRix.LMP.Resources." + Set, Assembly.Load("RENRONIX.LMP.Resources"));
        }

        private static IEnumerable<string> Missing(string Set, string Suffix, params Type[] Enums)
        {
            ResourceManager res = Open(Set);
            return Enums.SelectMany(e => Enum.GetNames(e)).Where(name => string.IsNullOrEmpty(res.GetString(name + Suffix)))
                .Select(name => Set + ":" + name + Suffix);
        }

        /// <summary>
        /// The programs start in their own folder, where CommonFunctions finds the assembly.
        /// </summary>
        private static void InProgramFolder(Action Run)
        {
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Run();
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void ProgramsFindTextsImagesAndFlags()
        {
            Assert.Equal("The print server was not found.", Open("Strings").GetString(FunctionResults.PrintserverNotFound.ToString()));
            Assert.Equal("Save", Open("WinUI").GetString("SaveButton"));
            Assert.Equal("Germany", Open("Countries").GetString(Countries.GERMANY.ToString()));

            InProgramFolder(() =>
            {
                Image image = CommonFunctions.GetImage(LMPImages.PrinterDefault, 24);
                Assert.Equal(new Size(24, 24), image.Size);
                Assert.NotNull(CommonFunctions.GetCountryImage(Countries.GERMANY.ToString(), 16));
            });
        }

        /// <summary>
        /// The code builds keys from the member names of these enums, so each name needs a value.
        /// </summary>
        [Fact]
        public void EveryEnumMemberUsedAsKeyResolves()
        {
            Assert.Empty(Missing("Strings", "", typeof(FunctionResults), typeof(ItemTypes), typeof(ListTypes),
                    typeof(PrinterStatus), typeof(PrinterAvailabilities), typeof(PrinterErrorStatus))
                .Concat(Missing("WinUI", "", typeof(ItemTypes)))
                .Concat(Missing("ObjectTypeNames", "", typeof(ItemTypes)))
                .Concat(Missing("ChangeLogs", "", typeof(ChangeLogKeys)))
                .Concat(Missing("ChangeLogs", "Desc", typeof(ChangeLogKeys)))
                .Concat(Missing("Countries", "", typeof(Countries)))
                .Concat(Missing("PaperSizes", "", typeof(PaperFormats))));
            InProgramFolder(() => Assert.Empty(Enum.GetValues(typeof(LMPImages)).Cast<LMPImages>()
                .SelectMany(image => new[] { 16, 24, 32 }.Where(size => CommonFunctions.GetImage(image, size) == null).Select(size => image + " " + size))
                .Concat(Enum.GetNames(typeof(Countries)).Where(country => country != Countries.None.ToString() && CommonFunctions.GetCountryImage(country, 16) == null))));
        }
    }
}
