/*
 * Keeps one lazily loaded copy of each of the application's bitmap and JPEG images, each tied to a
 * fixed file name held in a static string. Every public property works the same way: it checks its
 * private backing field, calls Drawing.GraphicsDrawer.OpenImage with its file name the first time
 * that field is null, stores the result, and returns the cached Image on every later read of the
 * same instance. Nothing is loaded at construction, so each file is opened on the first read of
 * its property, and a property that is never read never opens its file. Only the three SelectRoute
 * button properties have setters, which let a caller replace the cached image. No field is ever
 * cleared or disposed here, so a loaded image lives as long as the instance that holds it.
 */
using System.Drawing;

namespace ValvaTix.PDA
{
    /// <summary>
    /// Each instance has its own cache: two instances each open their own copy of a file, so code
    /// that shares one instance loads each image at most once. The cache is only a null check with
    /// no locking, so if two threads read the same property for the first time together, both may
    /// call OpenImage and the later assignment is the one kept.
    /// </summary>
    public class ImageManager
    {
        /// <summary>
        /// Backing fields start null, and null means "not loaded yet". Each field is assigned only
        /// by its own property, so if OpenImage returns null for a file, that property calls
        /// OpenImage again on every read until it gets a non-null image.
        /// </summary>
        private Image routeButton;
        private Image measureButton;
        private Image configureButton;
        /// <summary>
        /// These three hold the images from SelectButtonFile, SelectClickedButtonFile and
        /// SelectDisabledButtonFile. Each loads on its own, so reading one of the three does not
        /// open the other two.
        /// </summary>
        private Image selectButtonButton;
        private Image selectClickedButtonButton;
        private Image selectDisabledButtonButton;
        /// <summary>
        /// The three select backgrounds are separate caches. A screen that shows the plain, red and
        /// green versions in turn ends up holding all three images at once.
        /// </summary>
        private Image selectBack;
        private Image selectBackRed;
        private Image selectBackGreen;
        private Image syncConfBack;
        /// <summary>
        /// The field names do not match their file constants: arrowHouse is loaded from
        /// ArrowRedHouseFile and incidenceHouse from GreenIncidenceHouseFile.
        /// </summary>
        private Image redHouse;
        private Image greenHouse;
        private Image arrowHouse;
        private Image incidenceHouse;
        private Image security;
        private Image securityRed;

        private Image medirBack;

        /// <summary>
        /// Backing fields for Nud2Btn, Nud2BtnClicked and Nud2BtnDisabled.
        /// </summary>
        private Image nud2Btn;
        private Image nud2BtnClicked;
        private Image nud2BtnDisabled;

        /// <summary>
        /// Two triplets, Add and Sub, each with G, CG and DG suffixes. They match the medirBig*File
        /// constants one for one, and each matching property has the same name with a capital first
        /// letter.
        /// </summary>
        private Image medirBigAddG;
        private Image medirBigAddCG;
        private Image medirBigAddDG;
        private Image medirBigSubG;
        private Image medirBigSubCG;
        private Image medirBigSubDG;

        /// <summary>
        /// Same layout as the big group above, loaded from the medirSmall*File constants.
        /// </summary>
        private Image medirSmallAddG;
        private Image medirSmallAddCG;
        private Image medirSmallAddDG;
        private Image medirSmallSubG;
        private Image medirSmallSubCG;
        private Image medirSmallSubDG;

        /// <summary>
        /// The incidence and buscar triplets follow the same G/CG/DG pattern as the medir add and
        /// subtract groups.
        /// </summary>
        private Image medirIncidenceG;
        private Image medirIncidenceCG;
        private Image medirIncidenceDG;

        private Image medirBuscarG;
        private Image medirBuscarCG;
        private Image medirBuscarDG;

        /// <summary>
        /// These are the only fields that can be written from outside, through public setters.
        /// Until a setter runs, they load by default from the Btn78x38 files, whose names do not
        /// appear in these field names.
        /// </summary>
        private Image selectRouteButtonButton;
        private Image selectRouteClickedButton;
        private Image selectRouteDisabledButton;

        /// <summary>
        /// Six triplets in sizes 30x40, 40x40 and 50x40, each in a plain and an F form. Plain
        /// fields load from Btn&lt;size&gt;*File and F fields from BtnF&lt;size&gt;*File.
        /// </summary>
        private Image selectRoute30x40G;
        private Image selectRoute30x40CG;
        private Image selectRoute30x40DG;
        
        private Image selectRouteF30x40G;
        private Image selectRouteF30x40CG;
        private Image selectRouteF30x40DG;

        private Image selectRoute40x40G;
        private Image selectRoute40x40CG;
        private Image selectRoute40x40DG;

        private Image selectRouteF40x40G;
        private Image selectRouteF40x40CG;
        private Image selectRouteF40x40DG;

        private Image selectRoute50x40G;
        private Image selectRoute50x40CG;
        private Image selectRoute50x40DG;

        private Image selectRouteF50x40G;
        private Image selectRouteF50x40CG;
        private Image selectRouteF50x40DG;

        private Image backSyncImage;

        /// <summary>
        /// This triplet uses the suffixes G, DG and VG and has no CG image, unlike most other
        /// groups. btn50x40B below uses G, DG and CG.
        /// </summary>
        private Image btn95x41G;
        private Image btn95x41DG;
        private Image btn95x41VG;


        private Image btn50x40BG;
        private Image btn50x40BDG;
        private Image btn50x40BCG;

        /// <summary>
        /// The btn240x25 and btn100x26 triplets load from the constants of the same size and
        /// suffix.
        /// </summary>
        private Image btn240x25G;
        private Image btn240x25CG;
        private Image btn240x25DG;

        private Image btn100x26G;
        private Image btn100x26CG;
        private Image btn100x26DG;

        /// <summary>
        /// Three battery icons, one per file constant. Each is cached on its own, so switching
        /// between them at run time opens each file at most once per instance.
        /// </summary>
        private Image batteryIcon;
        private Image batteryIconMedium;
        private Image batteryIconLow;


        /// <summary>
        /// These file names are public and not readonly, and being static they are shared by every
        /// instance. Reassigning one before its property is first read changes which file that
        /// instance loads. After the image is cached, reassigning has no effect on that instance,
        /// but it still affects any instance that has not loaded that image yet.
        /// </summary>
        public static string RouteButtonFile = "ruta82x82_green.bmp";
        public static string MeasureButtonFile = "medir82x82_green.bmp";
        public static string ConfigureButtonFile = "configurar82x82_green.bmp";
        public static string SelectBackImageFile = "SelectBack2.jpg";
        public static string SelectBackRedImageFile = "SelectBack2Red.jpg";
        public static string SelectBackGreenImageFile = "SelectBack2Green.jpg";
        public static string SyncConfBackFile = "SyncConfBack.jpg";
        public static string SelectButtonFile = "btn240x94G.bmp";
        public static string SelectClickedButtonFile = "btn240x94CG.bmp";
        public static string SelectDisabledButtonFile = "btn240x94DG.bmp";
        /// <summary>
        /// Private and, like the public names, not readonly. Nothing in this class reassigns them,
        /// so they keep their initial values. Each one is read by exactly one property.
        /// </summary>
        private static string RedHouseFile = "porMedirG.bmp";
        private static string GreenHouseFile = "tickOKG.bmp";
        private static string ArrowRedHouseFile = "porMedirArrowG.bmp";
        private static string GreenIncidenceHouseFile = "warningG.bmp";
        private static string SecurityFile = "HandsBoth.jpg";
        private static string SecurityRedFile = "HandsBothRed.jpg";
        private static string MedirBackFile = "MedirBack.jpg";
        private static string Nud2BtnFile = "btn60x35G.bmp";
        private static string Nud2BtnClickedFile = "btn60x35CG.bmp";
        private static string Nud2BtnDisabledFile = "btn60x35DG.bmp";

        /// <summary>
        /// Each medir file constant feeds only the property whose name matches it apart from the
        /// leading letter's case and the File suffix.
        /// </summary>
        private static string medirBigAddGFile = "medir_bigadd_g.bmp";
        private static string medirBigAddCGFile = "medir_bigadd_cg.bmp";
        private static string medirBigAddDGFile = "medir_bigadd_dg.bmp";
        private static string medirBigSubGFile = "medir_bigsub_g.bmp";
        private static string medirBigSubCGFile = "medir_bigsub_cg.bmp";
        private static string medirBigSubDGFile = "medir_bigsub_dg.bmp";

        private static string medirSmallAddGFile = "medir_smalladd_g.bmp";
        private static string medirSmallAddCGFile = "medir_smalladd_cg.bmp";
        private static string medirSmallAddDGFile = "medir_smalladd_dg.bmp";
        private static string medirSmallSubGFile = "medir_smallsub_g.bmp";
        private static string medirSmallSubCGFile = "medir_smallsub_cg.bmp";
        private static string medirSmallSubDGFile = "medir_smallsub_dg.bmp";

        private static string medirIncidenceGFile = "medir_inci_g.bmp";
        private static string medirIncidenceCGFile = "medir_inci_cg.bmp";
        private static string medirIncidenceDGFile = "medir_inci_dg.bmp";

        private static string medirBuscarGFile = "medir_buscar_g.bmp";
        private static string medirBuscarCGFile = "medir_buscar_cg.bmp";
        private static string medirBuscarDGFile = "medir_buscar_dg.bmp";

        /// <summary>
        /// These feed SelectRouteButtonButton, SelectRouteClickedButton and
        /// SelectRouteDisabledButton, in that order. No property is named after the 78x38 size.
        /// </summary>
        private static string Btn78x38GFile = "btn78x38G.bmp";
        private static string Btn78x38VGFile = "btn78x38VG.bmp";
        private static string Btn78x38DGFile = "btn78x38DG.bmp";


        /// <summary>
        /// Plain constants feed the SelectRoute&lt;size&gt; properties and the F constants feed the
        /// SelectRouteF&lt;size&gt; properties.
        /// </summary>
        private static string Btn30x40GFile = "btn30x40G.bmp";
        private static string Btn30x40CGFile = "btn30x40CG.bmp";
        private static string Btn30x40DGFile = "btn30x40DG.bmp";

        private static string BtnF30x40GFile = "btnF30x40G.bmp";
        private static string BtnF30x40CGFile = "btnF30x40CG.bmp";
        private static string BtnF30x40DGFile = "btnF30x40DG.bmp";

        private static string Btn40x40GFile = "btn40x40G.bmp";
        private static string Btn40x40CGFile = "btn40x40CG.bmp";
        private static string Btn40x40DGFile = "btn40x40DG.bmp";

        private static string BtnF40x40GFile = "btnF40x40G.bmp";
        private static string BtnF40x40CGFile = "btnF40x40CG.bmp";
        private static string BtnF40x40DGFile = "btnF40x40DG.bmp";

        private static string Btn50x40GFile = "btn50x40G.bmp";
        private static string Btn50x40CGFile = "btn50x40CG.bmp";
        private static string Btn50x40DGFile = "btn50x40DG.bmp";

        private static string BtnF50x40GFile = "btnF50x40G.bmp";
        private static string BtnF50x40CGFile = "btnF50x40CG.bmp";
        private static string BtnF50x40DGFile = "btnF50x40DG.bmp";

        /// <summary>
        /// The B set feeds the Btn50x40B* properties. It is a separate set of files from
        /// Btn50x40*File, which feeds SelectRoute50x40*.
        /// </summary>
        private static string Btn50x40BGFile = "btn50x40BG.bmp";
        private static string Btn50x40BCGFile = "btn50x40BCG.bmp";
        private static string Btn50x40BDGFile = "btn50x40BDG.bmp";

        private static string BackSyncImageFile = "activesync.jpg";

        /// <summary>
        /// These three names start with an upper-case "Btn", unlike the other button files. They
        /// are passed to OpenImage unchanged.
        /// </summary>
        private static string Btn95x41GFile = "Btn95x41G.bmp";
        private static string Btn95x41DGFile = "Btn95x41DG.bmp";
        private static string Btn95x41VGFile = "Btn95x41VG.bmp";


        private static string Btn240x25GFile = "btn240x25G.bmp";
        private static string Btn240x25CGFile = "btn240x25CG.bmp";
        private static string Btn240x25DGFile = "btn240x25DG.bmp";

        private static string Btn100x26GFile = "btn100x26G.bmp";
        private static string Btn100x26CGFile = "btn100x26CG.bmp";
        private static string Btn100x26DGFile = "btn100x26DG.bmp";


        private static string batteryIconFile = "batteryIcon.bmp";
        private static string batteryIconMediumFile = "batteryIconMedium.bmp";
        private static string batteryIconLowFile = "batteryIconLow.bmp";



        /// <summary>
        /// The first read calls OpenImage(RouteButtonFile) and stores the result. A second read
        /// returns the same reference without opening the file again. If OpenImage throws, the
        /// assignment never happens, the field stays null, the exception reaches the caller, and
        /// the next read tries again.
        /// </summary>
        public Image RouteButton
        {
            get
            {
                if ( routeButton == null)
                {
                    routeButton =
                        Drawing.GraphicsDrawer.OpenImage( RouteButtonFile );
                }
                return routeButton;
            }
        }

        /// <summary>
        /// Same lazy pattern, loaded from MeasureButtonFile. Because MeasureButtonFile is public
        /// and mutable, the file used is whatever name it holds at this instance's first read.
        /// </summary>
        public Image MeasureButton
        {
            get
            {
                if ( measureButton == null)
                {
                    measureButton =
                        Drawing.GraphicsDrawer.OpenImage( MeasureButtonFile );
                }
                return measureButton;
            }
        }

        /// <summary>
        /// Loaded from ConfigureButtonFile on first read and cached after that.
        /// </summary>
        public Image ConfigureButton
        {
            get
            {
                if ( configureButton == null)
                {
                    configureButton =
                        Drawing.GraphicsDrawer.OpenImage( ConfigureButtonFile );
                }
                return configureButton;
            }
        }

        /// <summary>
        /// Loaded from SelectButtonFile. This property and its Clicked and Disabled siblings each
        /// have their own field, so each of the three images is opened only when it is first asked
        /// for.
        /// </summary>
        public Image SelectButtonButton
        {
            get
            {
                if ( selectButtonButton == null)
                {
                    selectButtonButton =
                        Drawing.GraphicsDrawer.OpenImage( SelectButtonFile );
                }
                return selectButtonButton;
            }
        }

        /// <summary>
        /// Loaded from SelectClickedButtonFile.
        /// </summary>
        public Image SelectClickedButtonButton
        {
            get
            {
                if ( selectClickedButtonButton == null)
                {
                    selectClickedButtonButton =
                        Drawing.GraphicsDrawer.OpenImage( SelectClickedButtonFile );
                }
                return selectClickedButtonButton;
            }
        }

        /// <summary>
        /// Loaded from SelectDisabledButtonFile.
        /// </summary>
        public Image SelectDisabledButtonButton
        {
            get
            {
                if ( selectDisabledButtonButton == null)
                {
                    selectDisabledButtonButton =
                        Drawing.GraphicsDrawer.OpenImage( SelectDisabledButtonFile );
                }
                return selectDisabledButtonButton;
            }
        }


        /// <summary>
        /// Returns the cached background from SelectBackImageFile and opens the file only while the
        /// field is still null.
        /// </summary>
        public Image SelectBack
        {
            get
            {
                if ( selectBack == null )
                {
                    selectBack = Drawing.GraphicsDrawer.OpenImage( SelectBackImageFile );
                }
                return selectBack;
            }
        }

        /// <summary>
        /// Independent of SelectBack and SelectBackGreen: reading this property never loads either
        /// of the other two backgrounds.
        /// </summary>
        public Image SelectBackRed
        {
            get
            {
                if (selectBackRed == null)
                {
                    selectBackRed = Drawing.GraphicsDrawer.OpenImage(SelectBackRedImageFile);
                }
                return selectBackRed;
            }
        }

        /// <summary>
        /// Loaded from SelectBackGreenImageFile on first read.
        /// </summary>
        public Image SelectBackGreen
        {
            get
            {
                if (selectBackGreen == null)
                {
                    selectBackGreen = Drawing.GraphicsDrawer.OpenImage(SelectBackGreenImageFile);
                }
                return selectBackGreen;
            }
        }

        /// <summary>
        /// Loaded from SyncConfBackFile, which is public and can be reassigned before the first
        /// read.
        /// </summary>
        public Image SyncConfBack
        {
            get
            {
                if ( syncConfBack == null )
                {
                    syncConfBack = Drawing.GraphicsDrawer.OpenImage( SyncConfBackFile );
                }
                return syncConfBack;
            }
        }

        /// <summary>
        /// Loaded from RedHouseFile.
        /// </summary>
        public Image RedHouse
        {
            get
            {
                if (redHouse == null)
                {
                    redHouse = Drawing.GraphicsDrawer.OpenImage(RedHouseFile);
                }
                return redHouse;
            }
        }

        /// <summary>
        /// Loaded from GreenHouseFile.
        /// </summary>
        public Image GreenHouse
        {
            get
            {
                if (greenHouse == null)
                {
                    greenHouse = Drawing.GraphicsDrawer.OpenImage(GreenHouseFile);
                }
                return greenHouse;
            }
        }

        /// <summary>
        /// Reads ArrowRedHouseFile, so the property name and the constant name differ.
        /// </summary>
        public Image ArrowHouse
        {
            get
            {
                if (arrowHouse == null)
                {
                    arrowHouse = Drawing.GraphicsDrawer.OpenImage(ArrowRedHouseFile);
                }
                return arrowHouse;
            }
        }

        /// <summary>
        /// Reads GreenIncidenceHouseFile. The property name does not include the word "Green".
        /// </summary>
        public Image IncidenceHouse
        {
            get
            {
                if (incidenceHouse == null)
                {
                    incidenceHouse = Drawing.GraphicsDrawer.OpenImage(GreenIncidenceHouseFile);
                }
                return incidenceHouse;
            }
        }

        /// <summary>
        /// Security and SecurityRed cache separately, so showing both keeps both JPEGs in memory.
        /// </summary>
        public Image Security
        {
            get
            {
                if (security == null)
                {
                    security = Drawing.GraphicsDrawer.OpenImage(SecurityFile);
                }
                return security;
            }
        }

        public Image SecurityRed
        {
            get
            {
                if (securityRed == null)
                {
                    securityRed = Drawing.GraphicsDrawer.OpenImage(SecurityRedFile);
                }
                return securityRed;
            }
        }

        /// <summary>
        /// Loaded from MedirBackFile on first read.
        /// </summary>
        public Image MedirBack
        {
            get
            {
                if (medirBack == null)
                {
                    medirBack = Drawing.GraphicsDrawer.OpenImage(MedirBackFile);
                }
                return medirBack;
            }
        }

        /// <summary>
        /// Loaded from Nud2BtnFile. The Clicked and Disabled versions below follow the same pattern
        /// with their own files.
        /// </summary>
        public Image Nud2Btn
        {
            get
            {
                if (nud2Btn == null)
                {
                    nud2Btn = Drawing.GraphicsDrawer.OpenImage(Nud2BtnFile);
                }
                return nud2Btn;
            }
        }

        public Image Nud2BtnClicked
        {
            get
            {
                if (nud2BtnClicked == null)
                {
                    nud2BtnClicked = Drawing.GraphicsDrawer.OpenImage(Nud2BtnClickedFile);
                }
                return nud2BtnClicked;
            }
        }

        public Image Nud2BtnDisabled
        {
            get
            {
                if (nud2BtnDisabled == null)
                {
                    nud2BtnDisabled = Drawing.GraphicsDrawer.OpenImage(Nud2BtnDisabledFile);
                }
                return nud2BtnDisabled;
            }
        }

        /// <summary>
        /// The first of the six big add and subtract images. Each returns its own cached image and
        /// opens only its own file.
        /// </summary>
        public Image MedirBigAddG
        {
            get
            {
                if (medirBigAddG == null)
                {
                    medirBigAddG = Drawing.GraphicsDrawer.OpenImage(medirBigAddGFile);
                }
                return medirBigAddG;
            }
        }

        public Image MedirBigAddCG
        {
            get
            {
                if (medirBigAddCG == null)
                {
                    medirBigAddCG = Drawing.GraphicsDrawer.OpenImage(medirBigAddCGFile);
                }
                return medirBigAddCG;
            }
        }

        public Image MedirBigAddDG
        {
            get
            {
                if (medirBigAddDG == null)
                {
                    medirBigAddDG = Drawing.GraphicsDrawer.OpenImage(medirBigAddDGFile);
                }
                return medirBigAddDG;
            }
        }

        public Image MedirBigSubG
        {
            get
            {
                if (medirBigSubG == null)
                {
                    medirBigSubG = Drawing.GraphicsDrawer.OpenImage(medirBigSubGFile);
                }
                return medirBigSubG;
            }
        }

        public Image MedirBigSubCG
        {
            get
            {
                if (medirBigSubCG == null)
                {
                    medirBigSubCG = Drawing.GraphicsDrawer.OpenImage(medirBigSubCGFile);
                }
                return medirBigSubCG;
            }
        }

        public Image MedirBigSubDG
        {
            get
            {
                if (medirBigSubDG == null)
                {
                    medirBigSubDG = Drawing.GraphicsDrawer.OpenImage(medirBigSubDGFile);
                }
                return medirBigSubDG;
            }
        }

        /// <summary>
        /// Small add image, loaded from medirSmallAddGFile. Its CG and DG siblings load separately.
        /// </summary>
        public Image MedirSmallAddG
        {
            get
            {
                if (medirSmallAddG == null)
                {
                    medirSmallAddG = Drawing.GraphicsDrawer.OpenImage(medirSmallAddGFile);
                }
                return medirSmallAddG;
            }
        }

        public Image MedirSmallAddCG
        {
            get
            {
                if (medirSmallAddCG == null)
                {
                    medirSmallAddCG = Drawing.GraphicsDrawer.OpenImage(medirSmallAddCGFile);
                }
                return medirSmallAddCG;
            }
        }

        public Image MedirSmallAddDG
        {
            get
            {
                if (medirSmallAddDG == null)
                {
                    medirSmallAddDG = Drawing.GraphicsDrawer.OpenImage(medirSmallAddDGFile);
                }
                return medirSmallAddDG;
            }
        }

        public Image MedirSmallSubG
        {
            get
            {
                if (medirSmallSubG == null)
                {
                    medirSmallSubG = Drawing.GraphicsDrawer.OpenImage(medirSmallSubGFile);
                }
                return medirSmallSubG;
            }
        }

        public Image MedirSmallSubCG
        {
            get
            {
                if (medirSmallSubCG == null)
                {
                    medirSmallSubCG = Drawing.GraphicsDrawer.OpenImage(medirSmallSubCGFile);
                }
                return medirSmallSubCG;
            }
        }

        public Image MedirSmallSubDG
        {
            get
            {
                if (medirSmallSubDG == null)
                {
                    medirSmallSubDG = Drawing.GraphicsDrawer.OpenImage(medirSmallSubDGFile);
                }
                return medirSmallSubDG;
            }
        }

        /// <summary>
        /// Loaded from medirIncidenceGFile.
        /// </summary>
        public Image MedirIncidenceG
        {
            get
            {
                if (medirIncidenceG == null)
                {
                    medirIncidenceG = Drawing.GraphicsDrawer.OpenImage(medirIncidenceGFile);
                }
                return medirIncidenceG;
            }
        }

        public Image MedirIncidenceCG
        {
            get
            {
                if (medirIncidenceCG == null)
                {
                    medirIncidenceCG = Drawing.GraphicsDrawer.OpenImage(medirIncidenceCGFile);
                }
                return medirIncidenceCG;
            }
        }

        public Image MedirIncidenceDG
        {
            get
            {
                if (medirIncidenceDG == null)
                {
                    medirIncidenceDG = Drawing.GraphicsDrawer.OpenImage(medirIncidenceDGFile);
                }
                return medirIncidenceDG;
            }
        }

        /// <summary>
        /// Loaded from medirBuscarGFile.
        /// </summary>
        public Image MedirBuscarG
        {
            get
            {
                if (medirBuscarG == null)
                {
                    medirBuscarG = Drawing.GraphicsDrawer.OpenImage(medirBuscarGFile);
                }
                return medirBuscarG;
            }
        }

        public Image MedirBuscarCG
        {
            get
            {
                if (medirBuscarCG == null)
                {
                    medirBuscarCG = Drawing.GraphicsDrawer.OpenImage(medirBuscarCGFile);
                }
                return medirBuscarCG;
            }
        }

        public Image MedirBuscarDG
        {
            get
            {
                if (medirBuscarDG == null)
                {
                    medirBuscarDG = Drawing.GraphicsDrawer.OpenImage(medirBuscarDGFile);
                }
                return medirBuscarDG;
            }
        }

        /// <summary>
        /// If no value has been set, the first read loads Btn78x38GFile. If a caller has assigned a
        /// non-null image, that image is returned instead and the file is never opened.
        /// </summary>
        public Image SelectRouteButtonButton
        {
            get
            {
                if (selectRouteButtonButton == null)
                {
                    selectRouteButtonButton = Drawing.GraphicsDrawer.OpenImage(Btn78x38GFile);
                }
                return selectRouteButtonButton;
            }
            // A non-null value is stored as it is, replacing any earlier image, which is neither
            // disposed nor kept. A null value is not stored as null; it is swapped for whatever
            // OpenImage returns for an empty name. If that result is also null, the field is null
            // again, so the next read falls back to loading Btn78x38GFile.
            set
            {
                if (value == null)
                {
                    value = Drawing.GraphicsDrawer.OpenImage("");
                }
                selectRouteButtonButton = value;
            }
        }

        /// <summary>
        /// Defaults to Btn78x38VGFile, even though the property name says Clicked. The setter below
        /// handles null the same way as SelectRouteButtonButton.
        /// </summary>
        public Image SelectRouteClickedButton
        {
            get
            {
                if (selectRouteClickedButton == null)
                {
                    selectRouteClickedButton = Drawing.GraphicsDrawer.OpenImage(Btn78x38VGFile);
                }
                return selectRouteClickedButton;
            }
            set
            {
                if (value == null)
                {
                    value = Drawing.GraphicsDrawer.OpenImage("");
                }
                selectRouteClickedButton = value;
            }
        }

        /// <summary>
        /// Defaults to Btn78x38DGFile. Assigning null runs the same empty-name OpenImage
        /// substitution as the other two SelectRoute button setters.
        /// </summary>
        public Image SelectRouteDisabledButton
        {
            get
            {
                if (selectRouteDisabledButton == null)
                {
                    selectRouteDisabledButton = Drawing.GraphicsDrawer.OpenImage(Btn78x38DGFile);
                }
                return selectRouteDisabledButton;
            }
            set
            {
                if (value == null)
                {
                    value = Drawing.GraphicsDrawer.OpenImage("");
                }
                selectRouteDisabledButton = value;
            }
        }

        /// <summary>
        /// Loaded from Btn30x40GFile. There is no setter, so unlike the 78x38 route buttons this
        /// image cannot be replaced once it is cached.
        /// </summary>
        public Image SelectRoute30x40G
        {
            get
            {
                if (selectRoute30x40G == null)
                {
                    selectRoute30x40G = Drawing.GraphicsDrawer.OpenImage(Btn30x40GFile);
                }
                return selectRoute30x40G;
            }
        }

        public Image SelectRoute30x40CG
        {
            get
            {
                if (selectRoute30x40CG == null)
                {
                    selectRoute30x40CG = Drawing.GraphicsDrawer.OpenImage(Btn30x40CGFile);
                }
                return selectRoute30x40CG;
            }
        }

        public Image SelectRoute30x40DG
        {
            get
            {
                if (selectRoute30x40DG == null)
                {
                    selectRoute30x40DG = Drawing.GraphicsDrawer.OpenImage(Btn30x40DGFile);
                }
                return selectRoute30x40DG;
            }
        }

        /// <summary>
        /// The F form of the 30x40 image, loaded from BtnF30x40GFile and cached separately from
        /// SelectRoute30x40G.
        /// </summary>
        public Image SelectRouteF30x40G
        {
            get
            {
                if (selectRouteF30x40G == null)
                {
                    selectRouteF30x40G = Drawing.GraphicsDrawer.OpenImage(BtnF30x40GFile);
                }
                return selectRouteF30x40G;
            }
        }

        public Image SelectRouteF30x40CG
        {
            get
            {
                if (selectRouteF30x40CG == null)
                {
                    selectRouteF30x40CG = Drawing.GraphicsDrawer.OpenImage(BtnF30x40CGFile);
                }
                return selectRouteF30x40CG;
            }
        }

        public Image SelectRouteF30x40DG
        {
            get
            {
                if (selectRouteF30x40DG == null)
                {
                    selectRouteF30x40DG = Drawing.GraphicsDrawer.OpenImage(BtnF30x40DGFile);
                }
                return selectRouteF30x40DG;
            }
        }

        /// <summary>
        /// Loaded from Btn40x40GFile.
        /// </summary>
        public Image SelectRoute40x40G
        {
            get
            {
                if (selectRoute40x40G == null)
                {
                    selectRoute40x40G = Drawing.GraphicsDrawer.OpenImage(Btn40x40GFile);
                }
                return selectRoute40x40G;
            }
        }

        public Image SelectRoute40x40CG
        {
            get
            {
                if (selectRoute40x40CG == null)
                {
                    selectRoute40x40CG = Drawing.GraphicsDrawer.OpenImage(Btn40x40CGFile);
                }
                return selectRoute40x40CG;
            }
        }

        public Image SelectRoute40x40DG
        {
            get
            {
                if (selectRoute40x40DG == null)
                {
                    selectRoute40x40DG = Drawing.GraphicsDrawer.OpenImage(Btn40x40DGFile);
                }
                return selectRoute40x40DG;
            }
        }

        /// <summary>
        /// Loaded from BtnF40x40GFile.
        /// </summary>
        public Image SelectRouteF40x40G
        {
            get
            {
                if (selectRouteF40x40G == null)
                {
                    selectRouteF40x40G = Drawing.GraphicsDrawer.OpenImage(BtnF40x40GFile);
                }
                return selectRouteF40x40G;
            }
        }

        public Image SelectRouteF40x40CG
        {
            get
            {
                if (selectRouteF40x40CG == null)
                {
                    selectRouteF40x40CG = Drawing.GraphicsDrawer.OpenImage(BtnF40x40CGFile);
                }
                return selectRouteF40x40CG;
            }
        }

        public Image SelectRouteF40x40DG
        {
            get
            {
                if (selectRouteF40x40DG == null)
                {
                    selectRouteF40x40DG = Drawing.GraphicsDrawer.OpenImage(BtnF40x40DGFile);
                }
                return selectRouteF40x40DG;
            }
        }

        /// <summary>
        /// Loaded from Btn50x40GFile, not from the B file set used by Btn50x40BG.
        /// </summary>
        public Image SelectRoute50x40G
        {
            get
            {
                if (selectRoute50x40G == null)
                {
                    selectRoute50x40G = Drawing.GraphicsDrawer.OpenImage(Btn50x40GFile);
                }
                return selectRoute50x40G;
            }
        }

        public Image SelectRoute50x40CG
        {
            get
            {
                if (selectRoute50x40CG == null)
                {
                    selectRoute50x40CG = Drawing.GraphicsDrawer.OpenImage(Btn50x40CGFile);
                }
                return selectRoute50x40CG;
            }
        }

        public Image SelectRoute50x40DG
        {
            get
            {
                if (selectRoute50x40DG == null)
                {
                    selectRoute50x40DG = Drawing.GraphicsDrawer.OpenImage(Btn50x40DGFile);
                }
                return selectRoute50x40DG;
            }
        }

        /// <summary>
        /// Loaded from BtnF50x40GFile.
        /// </summary>
        public Image SelectRouteF50x40G
        {
            get
            {
                if (selectRouteF50x40G == null)
                {
                    selectRouteF50x40G = Drawing.GraphicsDrawer.OpenImage(BtnF50x40GFile);
                }
                return selectRouteF50x40G;
            }
        }

        public Image SelectRouteF50x40CG
        {
            get
            {
                if (selectRouteF50x40CG == null)
                {
                    selectRouteF50x40CG = Drawing.GraphicsDrawer.OpenImage(BtnF50x40CGFile);
                }
                return selectRouteF50x40CG;
            }
        }

        public Image SelectRouteF50x40DG
        {
            get
            {
                if (selectRouteF50x40DG == null)
                {
                    selectRouteF50x40DG = Drawing.GraphicsDrawer.OpenImage(BtnF50x40DGFile);
                }
                return selectRouteF50x40DG;
            }
        }

        /// <summary>
        /// Loaded from BackSyncImageFile on first read.
        /// </summary>
        public Image BackSyncImage
        {
            get
            {
                if (backSyncImage == null)
                {
                    backSyncImage = Drawing.GraphicsDrawer.OpenImage(BackSyncImageFile);
                }
                return backSyncImage;
            }
        }

        /// <summary>
        /// Loaded from Btn95x41GFile. This group's properties are G, DG and VG, matching its three
        /// file constants.
        /// </summary>
        public Image Btn95x41G
        {
            get
            {
                if (btn95x41G == null)
                {
                    btn95x41G = Drawing.GraphicsDrawer.OpenImage(Btn95x41GFile);
                }
                return btn95x41G;
            }
        }

        public Image Btn95x41DG
        {
            get
            {
                if (btn95x41DG == null)
                {
                    btn95x41DG = Drawing.GraphicsDrawer.OpenImage(Btn95x41DGFile);
                }
                return btn95x41DG;
            }
        }

        public Image Btn95x41VG
        {
            get
            {
                if (btn95x41VG == null)
                {
                    btn95x41VG = Drawing.GraphicsDrawer.OpenImage(Btn95x41VGFile);
                }
                return btn95x41VG;
            }
        }

        /// <summary>
        /// Loaded from Btn50x40BGFile. The properties in this group are declared in the order G,
        /// DG, CG, which does not affect loading.
        /// </summary>
        public Image Btn50x40BG
        {
            get
            {
                if (btn50x40BG == null)
                {
                    btn50x40BG = Drawing.GraphicsDrawer.OpenImage(Btn50x40BGFile);
                }
                return btn50x40BG;
            }
        }

        public Image Btn50x40BDG
        {
            get
            {
                if (btn50x40BDG == null)
                {
                    btn50x40BDG = Drawing.GraphicsDrawer.OpenImage(Btn50x40BDGFile);
                }
                return btn50x40BDG;
            }
        }

        public Image Btn50x40BCG
        {
            get
            {
                if (btn50x40BCG == null)
                {
                    btn50x40BCG = Drawing.GraphicsDrawer.OpenImage(Btn50x40BCGFile);
                }
                return btn50x40BCG;
            }
        }

        /// <summary>
        /// Loaded from Btn240x25GFile.
        /// </summary>
        public Image Btn240x25G
        {
            get
            {
                if (btn240x25G == null)
                {
                    btn240x25G = Drawing.GraphicsDrawer.OpenImage(Btn240x25GFile);
                }
                return btn240x25G;
            }
        }

        public Image Btn240x25CG
        {
            get
            {
                if (btn240x25CG == null)
                {
                    btn240x25CG = Drawing.GraphicsDrawer.OpenImage(Btn240x25CGFile);
                }
                return btn240x25CG;
            }
        }

        public Image Btn240x25DG
        {
            get
            {
                if (btn240x25DG == null)
                {
                    btn240x25DG = Drawing.GraphicsDrawer.OpenImage(Btn240x25DGFile);
                }
                return btn240x25DG;
            }
        }

        /// <summary>
        /// Loaded from Btn100x26GFile.
        /// </summary>
        public Image Btn100x26G
        {
            get
            {
                if (btn100x26G == null)
                {
                    btn100x26G = Drawing.GraphicsDrawer.OpenImage(Btn100x26GFile);
                }
                return btn100x26G;
            }
        }

        public Image Btn100x26CG
        {
            get
            {
                if (btn100x26CG == null)
                {
                    btn100x26CG = Drawing.GraphicsDrawer.OpenImage(Btn100x26CGFile);
                }
                return btn100x26CG;
            }
        }

        public Image Btn100x26DG
        {
            get
            {
                if (btn100x26DG == null)
                {
                    btn100x26DG = Drawing.GraphicsDrawer.OpenImage(Btn100x26DGFile);
                }
                return btn100x26DG;
            }
        }

        /// <summary>
        /// Loaded from batteryIconFile. The Medium and Low icons below each open their own file
        /// only when first read.
        /// </summary>
        public Image BatteryIcon
        {
            get
            {
                if (batteryIcon == null)
                {
                    batteryIcon = Drawing.GraphicsDrawer.OpenImage(batteryIconFile);
                }
                return batteryIcon;
            }
        }

        public Image BatteryIconMedium
        {
            get
            {
                if (batteryIconMedium == null)
                {
                    batteryIconMedium = Drawing.GraphicsDrawer.OpenImage(batteryIconMediumFile);
                }
                return batteryIconMedium;
            }
        }

        public Image BatteryIconLow
        {
            get
            {
                if (batteryIconLow == null)
                {
                    batteryIconLow = Drawing.GraphicsDrawer.OpenImage(batteryIconLowFile);
                }
                return batteryIconLow;
            }
        }

        /// <summary>
        /// Only calls the parameterless constructor. No image is opened here, so every property
        /// still loads its file on its first read from the returned instance.
        /// </summary>
        public static ImageManager CreateAndInitialize()
        {
            return new ImageManager();
        }
    }
}
