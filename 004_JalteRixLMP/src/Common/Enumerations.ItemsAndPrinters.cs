/*
 * Defines the shared enumerations for item and printer management: change kinds, connection and
 * coordinate choices, countries, function results, tree item types, image numbers, list types,
 * paper formats, and printer save kinds, states, availability, errors and capabilities. Each type
 * is a plain int-backed enum with no methods and no [Flags] attribute, so its values name single
 * numbers and are not meant to be combined bitwise. Most enums fix their numbers explicitly, often
 * in bands with gaps. Countries and PaperFormats rely on implicit numbering, where each member is
 * the previous one plus one. In every enum, the member with value 0 is what an unassigned field or
 * default(T) reads as.
 */
namespace JalteRix.LMP.Common
{
    /// <summary>
    /// Definiert die Aktionen innerhalb der Aktualisierung
    /// </summary>
    public enum ChangeTypes
    {
        /// <summary>
        /// Unverändet
        /// </summary>
        UnChanged = 0,
        /// <summary>
        /// Ist neu
        /// </summary>
        IsNew = 1,
        /// <summary>
        /// Daten sind geändert
        /// </summary>
        IsChanged = 2,
        /// <summary>
        /// Name geändert
        /// </summary>
        IsRenamed = 3,
        /// <summary>
        /// Ist verschoben
        /// </summary>
        IsMoved = 4, // über Parent
        /// <summary>
        /// Ist gelöscht
        /// </summary>
        IsDeleted = 5 // IsDeleted Flag ist gesetzt
    }

    /// <summary>
    /// The members are distinct choices, not bits: IPv6AndIPv4 is its own value 5, whereas IPv4 |
    /// IPv6 would give 3 | 4 = 7, which has no name here.
    /// </summary>
    public enum ConnectType
    {
        /// <summary>
        /// None is 0, so a ConnectType field that was never set reads as None rather than as any
        /// real connection kind.
        /// </summary>
        None = 0,
        FQDN = 1,
        Netbios = 2,
        IPv4 = 3,
        IPv6 = 4,
        IPv6AndIPv4 = 5
    }
    /// <summary>
    /// Definiert die Systeme für die Koordinaten
    /// </summary>
    public enum CoordinateSystemTypes
    {
        /// <summary>
        /// None (0) is the default, so a coordinate system counts as unset until WGS84 or UTM_WGS84
        /// is assigned explicitly.
        /// </summary>
        None = 0,
        WGS84 = 1,        // Weltkoordinaten aus Google Maps
        UTM_WGS84 = 2     // Gauss-Krüger-Koordinaten aus Stadplan
    }

    /// <summary>
    /// Only None carries an explicit number; every country is the previous value plus one, so
    /// AFGHANISTAN is 1, GERMANY 69 and ZIMBABWE 205. Inserting or removing a name anywhere would
    /// renumber every later country, so any number already persisted would then point to a
    /// different country.
    /// </summary>
    public enum Countries
    {
        None = 0,
        AFGHANISTAN,
        ALBANIA,
        ALGERIA,
        AMERICANSAMOA,
        ANDORRA,
        ANGOLA,
        ANGUILLA,
        ANTIGUAANDBARBUDA,
        ARGENTINA,
        ARMENIA,
        ARUBA,
        AUSTRALIA,
        AUSTRIA,
        AZERBAIJAN,
        BAHAMAS,
        BAHRAIN,
        BANGLADESH,
        BARBADOS,
        BELARUS,
        BELGIUM,
        BELIZE,
        BENIN,
        BERMUDA,
        BHUTAN,
        BOLIVIA,
        BOSNIAANDHERZEGOVINA,
        BOTSWANA,
        BRAZIL,
        BRUNEI,
        BULGARIA,
        BURKINAFASO,
        BURUNDI,
        CAMBODIA,
        CAMEROON,
        CANADA,
        CAPEVERDE,
        CENTRALAFRICANREPUBLIC,
        CHAD,
        CHILE,
        CHINA,
        COLOMBIA,
        COMOROS,
        CONGO,
        COSTARICA,
        COTEDIVOIRE,
        CROATIA,
        CUBA,
        CYPRUS,
        CZECH,
        DEMOCRATICREPUBLICOFCONGO,
        DENMARK,
        DJIBOUTI,
        DOMINICA,
        DOMINICANREPUBLIC,
        ECUADOR,
        EGYPT,
        ELSALVADOR,
        EQUATORIALGUINEA,
        ERITREA,
        ESTONIA,
        ETHIOPIA,
        FAROEISLANDS,
        FIJI,
        FINLAND,
        FRANCE,
        GABON,
        GAMBIA,
        GEORGIA,
        GERMANY,
        GHANA,
        GREATBRITAIN,
        GREECE,
        GREENLAND,
        GRENADA,
        GUATEMALA,
        GUINEA,
        GUINEABISSAU,
        GUYANA,
        HAITI,
        HONDURAS,
        HUNGARY,
        ICELAND,
        INDIA,
        INDONESIA,
        IRAN,
        IRAQ,
        IRELAND,
        ISRAEL,
        ITALY,
        JAMAICA,
        JAPAN,
        JORDAN,
        KAZAKHSTAN,
        KENYA,
        KIRIBATI,
        KOSOVO,
        KUWAIT,
        KYRGYZSTAN,
        LAO,
        LATVIA,
        LEBANON,
        LESOTHO,
        LIBERIA,
        LIBYA,
        LIECHTENSTEIN,
        LITHUANIA,
        LUXEMBOURG,
        MACAO,
        MACEDONIA,
        MADAGASCAR,
        MALAWI,
        MALAYSIA,
        MALEDIVES,
        MALI,
        MALTA,
        MARSHALLISLANDS,
        MARTINIQUE,
        MAURITANIA,
        MAURITIUS,
        MAYOTTE,
        MEXICO,
        MICRONESIA,
        MOLDOVA,
        MONACO,
        MONGOLIA,
        MONTSERRAT,
        MOROCCO,
        MOZAMBIQUE,
        MYANMAR,
        NAMIBIA,
        NAURU,
        NEPAL,
        NETHERLANDS,
        NEWCALEDONIA,
        NEWZEALAND,
        NICARAGUA,
        NIGER,
        NIGERIA,
        NORTHKOREA,
        NORWAY,
        OMAN,
        PAKISTAN,
        PALAU,
        PANAMA,
        PAPUANEWGUINEA,
        PARAGUAY,
        PERU,
        PHILIPPINES,
        POLAND,
        PORTUGAL,
        PUERTORICO,
        QATAR,
        ROMANIA,
        RUSSIA,
        RWANDA,
        SAINTKITTSANDNEVIS,
        SAINTLUCIA,
        SAINTVINCENTANDTHEGRENADINES,
        SAMOA,
        SANMARINO,
        SAOTOMEANDPRINCIPE,
        SAUDIARABIA,
        SENEGAL,
        SERBIA,
        SEYCHELLES,
        SIERRALEONE,
        SINGAPORE,
        SLOVAKIA,
        SLOVENIA,
        SOLOMONISLANDS,
        SOMALIA,
        SOUTHAFRICA,
        SOUTHKOREA,
        SOUTHSUDAN,
        SPAIN,
        SRILANKA,
        SUDAN,
        SURINAME,
        SWAZILAND,
        SWEDEN,
        SWITZERLAND,
        SYRIA,
        TAJIKISTAN,
        TANZANIA,
        THAILAND,
        TOGO,
        TONGA,
        TRINIDADANDTOBAGO,
        TUNISIA,
        TURKEY,
        TURKMENISTAN,
        TUVALU,
        UGANDA,
        UKRAINE,
        UNITEDARABEMIRATES,
        URUGUAY,
        USA,
        UZBEKISTAN,
        VANUATU,
        VATICANCITY,
        VENEZUELA,
        VIETNAM,
        YEMEN,
        ZAMBIA,
        ZIMBABWE
    }

    /// <summary>
    /// Definiert die mögliche Ergebnismeldungen bei diversen Aktionen (Rückgabemeldungen der Funktionen)
    /// </summary>
    public enum FunctionResults
    {
        /// <summary>
        /// None is 0 and therefore the default result before a function assigns one.
        /// </summary>
        None = 0,
        AccessDenied = 1,
        ParameterNotValid = 2,
        ObjectNotValid = 3,
        ObjectNotFound = 4,
        ParentObjectNotFound = 5,
        ObjectTypeNotAllowedBelowType = 6,
        TargetObjectIsSourceObject = 7,
        TargetObjectNotFound = 8,
        TargetObjectCanNotContainsPrinter = 9,

        /// <summary>
        /// The specific failure codes from 1 to 26 run without gaps, so the next free specific code
        /// is 27; the groups separated by blank lines share this one numbering.
        /// </summary>
        ObjectNameExists = 10,

        NoValidIPAddress = 11,
        NoValidIPv4Address = 12,
        NoValidIPv6Address = 13,

        PrintserverNotFound = 14,
        AccessAccountNotFound = 15,
        ProgramUserNotFound = 16,

        FileNotFound = 17,

        NoValidLicense = 18,
        LicenseDateExpired = 19,
        LicenseKeyInUse = 20,
        NoLicensesFound = 21,
        LicensedUserCountIsExceeded = 22,
        LicensedUserCountIsExceededNewUser = 23,

        NoValidImportFile = 24,
        NoImportDataFound = 25,

        NoValidFQDN = 26,

        /// <summary>
        /// Results fall into three bands: specific failures 1–26, the generic ErrorOccurred at
        /// 99999, and success results from 100001 upward (Complete 100001, LicenseIsValid 100002).
        /// </summary>
        ErrorOccurred = 99999,
        Complete = 100001,
        LicenseIsValid = 100002
    }

    /// <summary>
    /// Bildet die Typen der Objekte (TreeNodes) ab
    /// </summary>
    public enum ItemTypes
    {
        /// <summary>
        /// NotSet is -1 and differs from None (0): default(ItemTypes) is None, so a field that was
        /// never assigned reads as None and not as NotSet.
        /// </summary>
        NotSet = -1,
        None = 0,

        #region Standard Infrastruktur Typen
        /// <summary>
        /// The infrastructure levels come in pairs, the item on an odd number and its folder on the
        /// next even one: Country 3 and CountryFolder 4, through Building 9 and BuildingFolder 10.
        /// From Floor 11 on, the types have no folder counterpart.
        /// </summary>
        RootItem = 1,
        RootFolder = 2,

        Country = 3,
        CountryFolder = 4,

        State = 5,
        StateFolder = 6,

        Location = 7,
        LocationFolder = 8,

        Building = 9,
        BuildingFolder = 10,

        Floor = 11,
        Section = 12,
        Department = 13,
        Room = 14,
        /// <summary>
        /// End_DefaultInfrastructureTypes holds 15, the number between the default infrastructure
        /// types 1–14 and the further infrastructure types that start at 16.
        /// </summary>
        End_DefaultInfrastructureTypes = 15,

        CommonInfrastructureObject = 16, // Bis NIE 100 bzw. IsDefaultType
        /// <summary>
        /// The further infrastructure types take 16–25 consecutively, leaving 26–99 unused below
        /// Device at 100.
        /// </summary>
        Site = 17,
        StreetBuilding = 18,
        Zone = 19,
        ClusterZone = 20,
        ClusterZone2 = 21,
        TimeZone = 22,
        MetroArea = 23,
        Region = 24,
        ZipArea = 25,
        #endregion

        /// <summary>
        /// Outside infrastructure, the types are grouped in hundreds: devices 100s, program
        /// settings 200, print servers 500, favorite lists 600, access and user types 700s, folders
        /// 800, and directory types from 1000.
        /// </summary>
        Device = 100,
        Printer = 101,

        ProgramSetting = 200,

        Printserver = 500,

        FavoriteList = 600,
        AccessAccount = 700,
        ProgramUser = 701,
        ACDepartment = 702,
        ACComputer = 703,

        Folder = 800,

        ADGroup = 1000,
        Domain = 1001,
        ADUser = 1002,

        /// <summary>
        /// IsCustom sits at 100000, far above every other type, so its value cannot collide with
        /// any of the bands below.
        /// </summary>
        IsCustom = 100000
    }

    /// <summary>
    /// These numbers do not line up with ItemTypes; for example, Floor is 11 there, while
    /// FloorDefault here is 3 and FloorChanged is 6.
    /// </summary>
    public enum LMPImages
    {
        /// <summary>
        /// The values are fixed explicitly from 0 to 117 without gaps. New images should take the
        /// next free number, and existing numbers should not be reused, so that any stored or
        /// mapped value keeps pointing at the same image.
        /// </summary>
        None = 0,
        RootDefault = 1,
        Computers = 2,
        FloorDefault = 3,
        LocationDefault = 4,
        BuildingDefault = 5,
        FloorChanged = 6,
        Data = 7,
        ExportImport = 8,

        RoomDefault = 9,

        ListActive = 10,
        ListGreen = 11,
        FindOrange = 12,
        ListDefault = 13,
        TrashDefault = 14,
        PrintserverDefault = 15,
        FolderDefault = 16,

        FilterActive = 17,
        Filter = 18,
        OKWhite = 19,
        CancelWhite = 20,
        ImportantWhite = 21,
        FindDefault = 22,
        CancelGrey = 23,

        AccessAccountDefault = 24,

        PrinterActive = 25,
        PrinterAdd = 26,
        PrinterEdit = 27,
        PrinterDelete = 28,
        PrinterDefault = 29,
        PrinterRed = 30,
        PrinterChanged = 31,
        PrinterNetworkDefault = 32,
        PrinterNetworkActive = 33,
        RootChanged = 34,
        ViewDefault = 35,
        FolderChanged = 36,
        OUChanged = 37,
        OUDefault = 38,
        PrinterActiveChanged = 39,
        ListAdd = 40,
        ListEdit = 41,
        ListDelete = 42,
        ListChanged = 43,
        ListActiveChanged = 44,
        PrintserverAdd = 45,
        PrintserverEdit = 46,
        PrintserverDelete = 47,
        PrintserverChanged = 48,

        Connections = 49,
        Settings = 50,
        AccessAccountUsers = 51,
        Support = 52,

        ProgramUserDefault = 53,

        LicensesDefault = 54,
        LicensesAdd = 55,

        ExportDefault = 56,

        ImportOrange = 57,
        ListAction = 58,
        PrintserverAction = 59,
        TrashOrange = 60,
        PropertiesDefault = 61,
        SaveDefault = 62,

        InfrastructureAdd = 63,
        InfrastructureEdit = 64,
        InfrastructureDelete = 65,

        RefreshDefault = 66,
        RefreshGreen = 67,
        RefreshOrange = 68,
        RefreshRed = 69,

        OnlineDefault = 70,
        OnlineRed = 71,

        AccessAccountAdd = 72,
        AccessAccountEdit = 73,
        AccessAccountDelete = 74,
        AccessAccountSave = 75,
        AccessAccountUser = 76,

        ResetView = 77,

        ShowHideDefault = 78,
        ShowHideSave = 79,
        HelpGrey = 80,

        ProgramUsersDefault = 81,
        ListPrivate = 82,
        ListPublic = 83,

        PrinterAction = 84,

        ProgramUserAdd = 85,
        ProgramUserEdit = 86,
        ProgramUserChanged = 87,
        ProgramUserDelete = 88,
        ProgramUserSettings = 89,

        LocationChanged = 90,

        MachineAdd = 91,
        MachineEdit = 92,
        MachineDelete = 93,

        OUAdd = 94,
        OUEdit = 95,
        OUDelete = 96,

        RoomChanged = 97,
        BuildingChanged = 98,

        ProgramUsersAdd = 99,
        ProgramUsersDelete = 100,
        ProgramUsersChanged = 101,

        MachineDefault = 102,
        MachineChanged = 103,

        FileDefault = 104,
        ChapterDefault = 105,

        PrinterPage = 106,

        EULA = 107,

        /// <summary>
        /// From 108 on, each Default image has an even number and its Changed image the next one
        /// (SiteDefault 108, SiteChanged 109). Earlier pairs follow no such step, for example
        /// PrinterDefault 29 with PrinterChanged 31.
        /// </summary>
        SiteDefault = 108,
        SiteChanged = 109,
        StreetBuildingDefault = 110,
        StreetBuildingChanged = 111,
        ZoneDefault = 112,
        ZoneChanged = 113,
        ClusterZoneDefault = 114,
        ClusterZoneChanged = 115,
        TimeZoneDefault = 116,
        TimeZoneChanged = 117
    }
    /// <summary>
    /// Definiert die Typen von Listen
    /// </summary>
    public enum ListTypes
    {
        /// <summary>
        /// None (0) is the default, so a list whose type was never set is neither local nor stored.
        /// </summary>
        None = 0,
        LocalList = 1,    // Liste auf dem lokalen Rechner
        PrivateList = 2,  // Liste für den Benutzer in der Datenbank gespeichert
        PublicList = 3    // Liste für Alle in der Datenbank gespeichert
    }

    /// <summary>
    /// Bildet die Namen der Papierformate ab
    /// </summary>
    public enum PaperFormats
    {
        /// <summary>
        /// Members are numbered implicitly from Unknown = 0, so Other is 1, A0 is 18, A4 is 22 and
        /// _634Envelope is 70. Inserting a member in this block would shift every later value up to
        /// 70.
        /// </summary>
        Unknown = 0,
        Other,
        A,
        B,
        C,
        D,
        E,
        Letter,
        Legal,
        NA10x13Envelope,
        NA9x12Envelope,
        NANumber10Envelope,
        NA7x9Envelope,
        NA9x11Envelope,
        NA10x14Envelope,
        NANumber9Envelope,
        NA6x9Envelope,
        NA10x15Envelope,
        A0,
        A1,
        A2,
        A3,
        A4,
        A5,
        A6,
        A7,
        A8,
        A9A10,
        B0,
        B1,
        B2,
        B3,
        B4,
        B5,
        B6,
        B7,
        B8,
        B9,
        B10,
        C0,
        C1,
        C2,
        C3,
        C4,
        C5,
        C6,
        C7,
        C8,
        ISODesignated,
        B0Jis,
        B1Jis,
        B2Jis,
        B3Jis,
        B4Jis,
        B5Jis,
        Envelope,
        B7Jis,
        B8Jis,
        B9Jis,
        B10Jis,
        SuperA,
        SuperB,
        Reserved48,
        Reserved49,
        B5JISTransverse,
        B5ISOExtra,
        DoubleJapanPostcard,
        DoubleJapanesePostcard,
        DoubleJapanPostcardRotated,
        DoubleJapanesePostcardRotated,
        _634Envelope,

        /// <summary>
        /// CSizeSheet restarts the count at 300, leaving 71–299 unused; the rest continue by one,
        /// so A4Small is 308 and PrcEnvelopeNumber10Rotated is 406.
        /// </summary>
        CSizeSheet=300,
        DSizeSheet,
        ESizeSheet,
        LetterSmall,
        Tabloid,
        Ledger,
        Statement,
        Executive,
        A4Small,
        Folio,
        Quarto,
        Standard10x14,
        Standard11x17,
        Note,
        EnvelopeNumber9,
        EnvelopeNumber10,
        EnvelopeNumber11,
        EnvelopeNumber12,
        EnvelopeNumber14,
        EnvelopeDL,
        EnvelopeC5,
        EnvelopeC3,
        EnvelopeC4,
        EnvelopeC6,
        EnvelopeC65,
        EnvelopeB4,
        EnvelopeB5,
        EnvelopeB6,
        ItalyEnvelope,
        EnvelopeMonarch,
        PersonalEnvelope,
        USStdFanfold,
        GermanStdFanfold,
        GermanLegalFanfold,
        B4Iso,
        JapanesePostcard,
        Standard9x11,
        Standard10x11,
        Standard15x11,
        EnvelopeInvite,
        LetterExtra,
        LegalExtra,
        TabloidExtra,
        A4Extra,
        LetterTransverse,
        A4Transverse,
        LetterExtraTransverse,
        APlus,
        BPlus,
        LetterPlus,
        A4Plus,
        A5Transverse,
        B5Transverse,
        A3Extra,
        A5Extra,
        B5Extra,
        A3Transverse,
        A3ExtraTransverse,
        JapaneseDoublePostcard,
        JapaneseEnvelopeKakuNumber2,
        JapaneseEnvelopeKakuNumber3,
        JapaneseEnvelopeChouNumber3,
        JapaneseEnvelopeChouNumber4,
        LetterRotated,
        A3Rotated,
        A4Rotated,
        A5Rotated,
        B4JisRotated,
        B5JisRotated,
        JapanesePostcardRotated,
        JapaneseDoublePostcardRotated,
        A6Rotated,
        JapaneseEnvelopeKakuNumber2Rotated,
        JapaneseEnvelopeKakuNumber3Rotated,
        JapaneseEnvelopeChouNumber3Rotated,
        JapaneseEnvelopeChouNumber4Rotated,
        B6Jis,
        B6JisRotated,
        Standard12x11,
        JapaneseEnvelopeYouNumber4,
        JapaneseEnvelopeYouNumber4Rotated,
        Prc16K,
        Prc32K,
        Prc32KBig,
        PrcEnvelopeNumber1,
        PrcEnvelopeNumber2,
        PrcEnvelopeNumber3,
        PrcEnvelopeNumber4,
        PrcEnvelopeNumber5,
        PrcEnvelopeNumber6,
        PrcEnvelopeNumber7,
        PrcEnvelopeNumber8,
        PrcEnvelopeNumber9,
        PrcEnvelopeNumber10,
        Prc16KRotated,
        Prc32KRotated,
        Prc32KBigRotated,
        PrcEnvelopeNumber1Rotated,
        PrcEnvelopeNumber2Rotated,
        PrcEnvelopeNumber3Rotated,
        PrcEnvelopeNumber4Rotated,
        PrcEnvelopeNumber5Rotated,
        PrcEnvelopeNumber6Rotated,
        PrcEnvelopeNumber7Rotated,
        PrcEnvelopeNumber8Rotated,
        PrcEnvelopeNumber9Rotated,
        PrcEnvelopeNumber10Rotated
        
    }

    /// <summary>
    /// Bezeichnet die Typen der Daten eines Druckers die gespeichert werden können
    /// </summary>
    public enum PrinterSaveType
    {
        /// <summary>
        /// Complete is 0, so an unassigned PrinterSaveType reads as Complete, not as None, which is
        /// set apart at 600.
        /// </summary>
        Complete = 0,
        OnlyFeatures = 1,
        Coordinates = 2,
        InventoryData = 3,
        ConnectData = 4,
        UpdateConsole = 5,

        /// <summary>
        /// Alle wichtigen Infors über den Drucker wie PC mit dem der Drucker verbunden ist, etc.
        /// </summary>
        LatestInfos = 6,

        None = 600
    }

    /// <summary>
    /// The state of a printer as WMI reports it in Win32_Printer.ExtendedPrinterStatus; the
    /// values are cast from WMI and stored as numbers. None (0), the state never read, and
    /// NotRegistered, a printer that is not registered, are no WMI values.
    /// </summary>
    public enum PrinterStatus
    {
        /// <summary>
        /// None (0) is the default and is a separate value from Unknown (2), so an unset status can
        /// be told apart from a status that is set to Unknown.
        /// </summary>
        None = 0,
        Other = 1,
        Unknown = 2,
        Idle = 3,
        Printing = 4,
        WarmingUp = 5,
        StoppedPrinting = 6,
        Offline = 7,
        Paused = 8,
        Error = 9,
        Busy = 10,
        NotAvailable = 11,
        Waiting = 12,
        Processing = 13,
        Initialization = 14,
        PowerSave = 15,
        PendingDeletion = 16,
        IOActive = 17,
        ManualFeed = 18,
        /// <summary>
        /// NotRegistered takes 19, directly after ManualFeed at 18, so the numbers 0–19 run without
        /// a gap.
        /// </summary>
        NotRegistered = 19
    }

    /// <summary>
    /// The availability of a printer as WMI reports it in Win32_Printer.Availability; the values
    /// are cast from WMI and stored as numbers. None (0), never read, and NotAvailable, a printer
    /// that is not registered, are no WMI values.
    /// </summary>
    public enum PrinterAvailabilities
    {
        /// <summary>
        /// NotAvailable here is 22, while PrinterStatus.NotAvailable is 11. Converting a value
        /// between these two enums by number therefore does not keep the name; for example, 11 is
        /// NotInstalled here.
        /// </summary>
        None = 0,
        Other = 1,
        Unknown = 2,
        RunningOrFullPower = 3,
        Warning = 4,
        InTest = 5,
        NotApplicable = 6,
        PowerOff = 7,
        Offline = 8,
        OffDuty = 9,
        Degraded = 10,
        NotInstalled = 11,
        InstallError = 12,
        PowerSaveUnknown = 13,
        PowerSaveLowPowerMode = 14,
        PowerSaveStandby = 15,
        PowerCycle = 16,
        PowerSaveWarning = 17,
        Paused = 18,
        NotReady = 19,
        NotConfigured = 20,
        Quiesced = 21,
        /// <summary>
        /// Values 1–21 run without gaps, and NotAvailable takes the next number, 22.
        /// </summary>
        NotAvailable = 22
    }

    /// <summary>
    /// The error state of a printer as WMI reports it in Win32_Printer.DetectedErrorState; the
    /// values are cast from WMI.
    /// </summary>
    public enum PrinterErrorStatus
    {
        /// <summary>
        /// Unlike PrinterStatus and PrinterAvailabilities, 0 here is Unknown rather than None, so
        /// an unassigned error state reads as Unknown.
        /// </summary>
        Unknown = 0,
        Other = 1,
        NoError = 2,
        LowPaper = 3,
        NoPaper = 4,
        LowToner = 5,
        NoToner = 6,
        DoorOpen = 7,
        Jammed = 8,
        Offline = 9,
        ServiceRequested = 10,
        /// <summary>
        /// NoError is 2, so a zero value means Unknown and never that no error is present.
        /// </summary>
        OutputBinFull = 11
    }

    /// <summary>
    /// The type of a printer; stored as a number.
    /// </summary>
    public enum PrinterTypes
    {
        /// <summary>
        /// None (0) is the only named member; any other number cast to PrinterTypes has no name, so
        /// Enum.IsDefined returns false for it and ToString returns the bare number.
        /// </summary>
        None = 0
    }

    /// <summary>
    /// The printing features of a printer as WMI reports them in Win32_Printer.Capabilities.
    /// </summary>
    public enum PrinterCapabilities
    {
        /// <summary>
        /// The numbers skip 1, 4 and 7 and are not bit flags, so each member stands for one
        /// capability code. Combining FeatureColor 2 and FeatureDuplex 3 with | gives 3, which is
        /// just FeatureDuplex. A set of capabilities therefore needs a collection of these values
        /// rather than one combined value.
        /// </summary>
        FeatureColor = 2,
        FeatureDuplex = 3,
        FeatureCollate = 5,
        FeatureStapling = 6,
        FeaturePunch = 8,
        FeatureCover = 9,
        /// <summary>
        /// No member has the value 0, so default(PrinterCapabilities) has no name and prints as 0.
        /// </summary>
        FeatureBind = 10
    }
}
