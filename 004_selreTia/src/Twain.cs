/*
 * Drives a scanner through the Windows TWAIN source manager in twain_32.dll, moving it up and down
 * a ladder of states: manager open, source open, source enabled. Three boolean flags track that
 * ladder, and each close step refuses to run while the layer above it is still up. A caller runs
 * Initialize to open the manager and source and push settings, then runs Acquire or Setup to
 * enable the source. After that, the host window must pass every message to ProcessMessage. When
 * the source reports a transfer is ready, DoNativeTransfer pulls each page as a native DIB handle
 * and queues it with a generated file name in bitmapQueue, under bitmapQueueLock, for another
 * consumer. Most public entry points call Finish first, so each one starts from a fully closed
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using syvivia;

namespace selreTia
{
  /// <summary>
  /// Wraps one application identity and one data source identity, together with the scan settings,
  /// file naming values and state flags that the TWAIN calls below share.
  /// </summary>
  public class Twain
  {
    /// <summary>
    /// Used as the parent window when the manager is opened and enabled, and as the target of every
    /// notification message posted or sent during a scan.
    /// </summary>
    private IntPtr hMainWnd = IntPtr.Zero;
    /// <summary>
    /// Identity of this application; its Id is zero until the manager opens and fills it in, and
    /// TWCloseDSM resets it to zero.
    /// </summary>
    private TwIdentity twAppID;
    /// <summary>
    /// Identity of the selected or opened source; the manager writes into it on selection and open,
    /// and TWCloseDS clears its Id and product name.
    /// </summary>
    private TwIdentity twDSID;

    /// <summary>
    /// Applied to both X and Y resolution in TWSetCapbilities.
    /// </summary>
    private int nDPI = 150;
    /// <summary>
    /// An even value means duplex and an odd value means simplex; it is also the divisor in
    /// GetImageCount.
    /// </summary>
    private int nSide = 2;
    /// <summary>
    /// 0 is 8-bit grey, 1 is 24-bit colour and 2 is 1-bit, matching the bit depths chosen in
    /// TWSetCapbilities.
    /// </summary>
    private int nColor = 0;
    /// <summary>
    /// Sent to the source as IXferMech and passed as wParam when a ready transfer is announced.
    /// </summary>
    private int nXferMesh = 0;
    /// <summary>
    /// Counts images taken in the current transfer; DoNativeTransfer resets it, and it drives the
    /// page numbers and the A/B suffixes in file names.
    /// </summary>
    private int nImageIndex = 0;

    /// <summary>
    /// Together with strImageFolder and strScanningTime, this is set only by the first Initialize
    /// overload and goes into every queued file name.
    /// </summary>
    private string strFileTag = string.Empty;
    private string strImageFolder = string.Empty;

    /// <summary>
    /// Captured from the source identity when the source opens; closing does not clear it, so
    /// GetScannerName still returns the last source.
    /// </summary>
    private string strScannerName = string.Empty;
    private string strScannerSN = string.Empty;

    /// <summary>
    /// Passed as the boolean value of IndicatorModeInXferState.
    /// </summary>
    private int showScanningIndicator = 0;

    // DLL Entry Point
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSMparent ([In, Out]TwIdentity origin, IntPtr zeroptr,
                                           TwDG dg, TwDAT dat, TwMSG msg, ref IntPtr refptr);

    /// <summary>
    /// Each of these overloads binds ordinal 1 of twain_32.dll, the single DSM entry point, and
    /// differs only in how its last argument is marshaled for the triplet it serves.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSMident ([In, Out]TwIdentity origin, IntPtr zeroptr,
                                          TwDG dg, TwDAT dat, TwMSG msg, [In, Out] TwIdentity idds);

    /// <summary>
    /// Takes a status structure for manager-level status queries.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSMstatus ([In, Out]TwIdentity origin, IntPtr zeroptr,
                                           TwDG dg, TwDAT dat, TwMSG msg, [In, Out] TwStatus dsmstat);

    /// <summary>
    /// Carries the user interface structure used by EnableDS, EnableDSUIOnly and DisableDS.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSuserif([In, Out]TwIdentity origin, [In, Out] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, TwUserInterface guif);

    /// <summary>
    /// The event goes by ref so that the Message field written by the source comes back to
    /// ProcessMessage.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSevent([In, Out]TwIdentity origin, [In, Out] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, ref TwEvent evt);

    /// <summary>
    /// Status query addressed to the open source rather than to the manager.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSstatus ([In,Out] TwIdentity origin, [In] TwIdentity dest,
                                          TwDG dg, TwDAT dat, TwMSG msg, [In,Out]TwStatus dsmstat);

    /// <summary>
    /// On Get, the source fills the capability's Handle with a global memory container, which the
    /// caller locks, reads and frees with the kernel32 functions below.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DScap ([In,Out]TwIdentity origin, [In] TwIdentity dest,
                                       TwDG dg, TwDAT dat, TwMSG msg, [In, Out] TwCapability capa);
    
    /// <summary>
    /// Image info query for the current transfer.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSiinf ([In, Out]TwIdentity origin, [In] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, [In, Out] TwImageInfo imginf);

    /// <summary>
    /// On a native transfer, the source writes the DIB handle into hbitmap.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSixfer([In, Out]TwIdentity origin, [In] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, ref IntPtr hbitmap);
    
    /// <summary>
    /// EndXfer writes back the count of pages still pending, and DoNativeTransfer's loop reads that
    /// count.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSpxfer([In, Out]TwIdentity origin, [In] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, [In,Out] TwPendingXfers pxfr);

    /// <summary>
    /// Setup structure for buffered memory transfers.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSmsetup([In, Out]TwIdentity origin, [In] TwIdentity dest,
                                         TwDG dg, TwDAT dat, TwMSG msg, [In, Out] TwSetupMemXfer setup);

    /// <summary>
    /// One buffered memory transfer block.
    /// </summary>
    [DllImport("twain_32.dll", EntryPoint = "#1")]
    private static extern TwRC DSmxfer([In, Out]TwIdentity origin, [In] TwIdentity dest,
                                        TwDG dg, TwDAT dat, TwMSG msg, [In,Out] TwImageMemXfer mxfer);

    /// <summary>
    /// Global memory helpers used to read and release the containers that capability Gets return.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GlobalAlloc", ExactSpelling = true)]
    internal static extern IntPtr GlobalAlloc(int flags, int size);

    [DllImport("kernel32.dll", EntryPoint = "GlobalLock", ExactSpelling = true)]
    internal static extern IntPtr GlobalLock(IntPtr handle);

    [DllImport("kernel32.dll", EntryPoint = "GlobalUnlock", ExactSpelling = true)]
    internal static extern bool GlobalUnlock(IntPtr handle);

    [DllImport("kernel32.dll", EntryPoint = "GlobalFree", ExactSpelling = true)]
    internal static extern IntPtr GlobalFree(IntPtr handle);

    /// <summary>
    /// Reused for every message so that ProcessMessage does not allocate per call.
    /// </summary>
    private Twain.WINMSG winmsg;
    /// <summary>
    /// EventPtr points at an unmanaged copy of winmsg that the source reads; Message receives the
    /// source's notification code.
    /// </summary>
    private TwEvent evtmsg;
    /// <summary>
    /// The three flags below mirror the TWAIN state ladder; Finish lowers them from the top down.
    /// </summary>
    private bool bDSMOpened = false;
    private bool bDSOpened = false;
    private bool bDSEnabled = false;
    /// <summary>
    /// Timestamp text inserted into each file name between the tag and the page number.
    /// </summary>
    private string strScanningTime = string.Empty;

    /// <summary>
    /// Mirrors the Win32 MSG layout with 4-byte packing so that it can be copied into
    /// evtmsg.EventPtr; ProcessMessage fills only hwnd, message, wParam and lParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct WINMSG
    {
      public IntPtr hwnd;
      public int message;
      public IntPtr wParam;
      public IntPtr lParam;
      public int time;
      public int x;
      public int y;
    }
    //---------------------------------------------------------------------------

    // Constructor
    public Twain()
    {
      // Set up the application id structure
      twAppID = new TwIdentity();
      // A zero Id asks the manager to assign one when it is opened.
      twAppID.Id = IntPtr.Zero;
      twAppID.Version.MajorNum = 2;
      twAppID.Version.MinorNum = 1;
      twAppID.Version.Language = (short)TwLanguage.USA;
      twAppID.Version.Country = (short)TwCountry.USA;
      twAppID.Version.Info = "Hack 1";
      twAppID.ProtocolMajor = (short)TwProtocol.Major;
      twAppID.ProtocolMinor = (short)TwProtocol.Minor;
      // Declares that the application takes part in the image and control groups.
      twAppID.SupportedGroups = (int)(TwDG.Image | TwDG.Control);
      twAppID.Manufacturer = "SampleWorks";
      twAppID.ProductFamily = "Freeware";
      twAppID.ProductName = "Hack";

      // Set up the data source
      twDSID = new TwIdentity();
      // Blank until TWSelectDS or TWOpenDS fills it in.
      twDSID.Id = IntPtr.Zero;

      // Initialize two messages we'll use all over the place
      winmsg = new WINMSG();
      evtmsg = new TwEvent();
      // The buffer is sized to one WINMSG and lives as long as the object; the finalizer frees it.
      evtmsg.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(winmsg));
    }
    //---------------------------------------------------------------------------

    // Destructor
    ~Twain()
    {
      // Releases the event buffer, then walks any open states back down through Finish.
      Marshal.FreeHGlobal(evtmsg.EventPtr);
      Finish();
    }
    //---------------------------------------------------------------------------

    // Open the Source Manager
    private bool TWOpenDSM()
    {
      // Returns true at once if the manager is already open; otherwise it opens the manager with
      // hMainWnd as the parent window and records success in bDSMOpened.
      TwRC twrc = TwRC.Failure;

      // Don't bother this state has been achieved already
      if (bDSMOpened)
        return (true);

      // Open the DSM here.
      twrc = DSMparent(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Parent, TwMSG.OpenDSM, ref hMainWnd);
      if(twrc == TwRC.Success)
      {
        Debug.WriteLine("TWOpenDSM Success");
        bDSMOpened = true;
      }
      else
      {
        Debug.WriteLine("TWOpenDSM Failed");
        bDSMOpened = false;
      }

      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    // Close the Source Manager
    private bool TWCloseDSM()
    {
      // A closed manager counts as success. While a source is still open, no close is attempted
      // and twrc stays Failure, so the method returns false.
      TwRC twrc = TwRC.Failure;

      // Don't bother if this state has been achieved already
      if (!bDSMOpened)
        return (true);

      // Close the DSM here.  It's okay if this fails
      if (bDSMOpened && !bDSOpened)
      {
        twrc = DSMparent(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Parent, TwMSG.CloseDSM, ref hMainWnd);

        if(twrc == TwRC.Success)
        {
          Debug.WriteLine("TWCloseDSM Success");
          bDSMOpened = false;
          // Clearing the Id lets the next open get a fresh identity from the manager.
          twAppID.Id = IntPtr.Zero;
        }
      }

      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    // Open the Data Source
    private bool TWOpenDS()
    {
      // Requires an open manager; without one, no call is made and the result is false.
      TwRC twrc = TwRC.Failure;

      // Don't bother if this state has been achieved already
      if (bDSOpened)                                                      
        return (true);

      // Open the DS here.  It's okay if this fails.
      if (bDSMOpened && !bDSOpened)
      {
        twrc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.OpenDS, twDSID); // Declare my desire to open DS. Note: the DS reads this identity to know which DS to open.
        if (twrc == TwRC.Success)
        {
          Debug.WriteLine("TWOpenDS Success");
          // The manager has just filled twDSID, so its product name is available here and later
          // decides the vendor branch in TWSetCapbilities.
          strScannerName = twDSID.ProductName;
          // The serial number is read right after open, while capabilities can still be queried.
          strScannerSN = TWGetSerialNumber();
          bDSOpened = true;
        }
      }
      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    // Close the Data Source
    private bool TWCloseDS()
    {
      // Closing is only attempted while the source is not enabled, so an enabled source makes this
      // return false.
      TwRC twrc = TwRC.Failure;

      // Don't bother if this state has been achieved already
      if (!bDSOpened)
        return (true);

      // Make sure the this state has been achieved already
      if (!bDSEnabled && bDSOpened)
      {
        twrc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.CloseDS , twDSID);

        if(twrc == TwRC.Success)
        {
          Debug.WriteLine("TWCloseDS Success");
          bDSOpened = false;
          // Blanking the identity means the next open starts without a chosen source unless
          // TWSelectDS runs again.
          twDSID.Id = IntPtr.Zero;
          twDSID.ProductName = string.Empty;
        }
      }
      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    // Disable the Data Source
    private bool TWDisableDS()
    {
      // Returns true when the source is already disabled; otherwise it sends DisableDS with the
      // same parent window and clears bDSEnabled only on success.
      TwRC twrc = TwRC.Failure;
      TwUserInterface twUI = new TwUserInterface();

      // Don't bother if this state has been achieved already
      if (!bDSEnabled)
        return (true);

      // Make sure the state has been achieved already
      if (bDSEnabled)
      {
        twUI.ParentHand = hMainWnd;                                        // Pointer to Window handle in the app
        twUI.ShowUI = -1;
        // Disable DS
        twrc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.DisableDS, twUI);

        if(twrc == TwRC.Success)
        {
          Debug.WriteLine("TWDisableDS Success");
          bDSEnabled = false;
        }
      }
      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    private bool TWSelectDS()
    {
      // Shows the manager's source selection dialog and writes the chosen identity into twDSID;
      // anything other than success, including a cancelled dialog, yields false.
      TwRC twrc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.UserSelect, twDSID);
      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    private bool TWEnableDS(short bShowUI)
    {
      // Climbs the ladder as needed: it opens the manager, then the source, and disables an
      // enabled source so that the enable below starts fresh. Any failing step returns false.
      TwRC twrc = TwRC.Failure;
      TwUserInterface twUI = new TwUserInterface();

      // If the DSM isn't opened, open it!
      if (!bDSMOpened)
      {
        if (!TWOpenDSM())
          return (false);
      }
      
      // If the Data Source isn't here, open it!
      if(!bDSOpened)
      {
        if(!TWOpenDS())
          return(false);
      }
      
      // If enabled, disable the data source
      if (bDSEnabled)
      {
        if (!TWDisableDS())
          return (false);
      }

      twUI.ParentHand = hMainWnd;                                          // Pointer to Window handle in the app
      twUI.ModalUI = 0;                                                    // is modal UI?
      // Acquire passes 0 here, so scanning starts without the source's own dialog; a successful
      // enable means the source will later signal XFerReady through ProcessMessage.
      twUI.ShowUI = bShowUI;                                               // Show UI?
      twrc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.EnableDS, twUI);
      if(twrc == TwRC.Success)
      {
        Debug.WriteLine("TWEnableDS Success");
        bDSEnabled = true;
      }
      else
      {
        Debug.WriteLine("TWEnableDS Failed");
        bDSEnabled = false;
      }   
      return (twrc == TwRC.Success);
    }
    //---------------------------------------------------------------------------

    private bool TWEnableDSUIOnly()
    {
      // Follows the same climb as TWEnableDS, but asks for the source's settings dialog only, in
      // modal form, with no image transfer; Setup uses it.
      TwRC twrc = TwRC.Failure;
      TwUserInterface twUI = new TwUserInterface();

      // If the DSM isn't opened, open it!
      if (!bDSMOpened)
      {
        if (!TWOpenDSM())
          return (false);
      }

      // If the Data Source isn't here, open it!
      if (!bDSOpened)
      {
        if (!TWOpenDS())
          return (false);
      }

      // If enabled, disable the data source
      if (bDSEnabled)
      {
        if (!TWDisableDS())
          return (false);
      }

      twUI.ParentHand = hMainWnd;                                          // Pointer to Window handle in the app
      twUI.ModalUI = 1;                                                    // is modal UI?
      twUI.ShowUI = 1;                                                     // Show UI? Yes
      twrc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.EnableDSUIOnly, twUI);
      if (twrc == TwRC.Success)
      {
        Debug.WriteLine("TWEnableDSUIOnly Success");
        bDSEnabled = true;
      }
      else
      {
        Debug.WriteLine("TWEnableDSUIOnly Failed");
        bDSEnabled = false;
      }
      return (twrc == TwRC.Success);
    }

    private string TWGetSerialNumber()
    {
      // Gets the serial number capability and decodes it as a zero-terminated ASCII string; any
      // exception during the read yields an empty string.
      string retVal = string.Empty;

      try
      {
        TwCapability twCapa = new TwCapability(TwCap.SerialNumber);
        TwRC twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa);
        // Returns before any lock or free when the Get fails, since there is no container to
        // release.
        if(twrc!=TwRC.Success) return string.Empty;

        IntPtr pCapData = GlobalLock(twCapa.Handle);
        // The first two bytes of the container are read as its item type, which sets the maximum
        // string length.
        short conType = Marshal.ReadInt16(pCapData, 0);

        int nSNLength = 0;
        // For example, Str64 allows up to 64 bytes, read from offsets 2 through 65; an unknown
        // type falls back to 32.
        switch (conType)
        {
          case (short)TwType.Str32:
            nSNLength = 32;
            break;
          case (short)TwType.Str64:
            nSNLength = 64;
            break;
          case (short)TwType.Str128:
            nSNLength = 128;
            break;
          case (short)TwType.Str255:
            nSNLength = 255;
            break;
          case (short)TwType.Str1024:
            nSNLength = 1024;
            break;
          case (short)TwType.Unicode512:
            nSNLength = 512;
            break;
          default:
            nSNLength = 32;
            break;
        }
        List<byte> snByteList = new List<byte>();
        for (int i = 0; i < nSNLength; i++)
        {
          var byt = Marshal.ReadByte(pCapData, i + 2);
          // The first zero byte ends the string, so a shorter serial stops before the maximum
          // length.
          if (byt == 0)
          {
            break;
          }
          snByteList.Add(byt);
        }
        // The container is freed here because it came from the source's Get, and the handle is
        // zeroed so the capability no longer refers to released memory.
        GlobalUnlock(twCapa.Handle);
        GlobalFree(twCapa.Handle);
        twCapa.Handle = IntPtr.Zero;

        byte[] sn = snByteList.ToArray();
        retVal = Encoding.ASCII.GetString(sn);
      }
      catch
      {
        retVal = string.Empty;
      }
      return retVal;
    }

    public bool GetScannerSettings(ref int dpi, ref int side, ref int color)
    {
      // Finish first so that the manager and source open fresh; both stay open when the method
      // returns.
      Finish();
      if (!TWOpenDSM())
        return false;

      // Opens the source identity as it stands, with no selection dialog.
      if (!TWOpenDS())
        return false;


      TwCapability twCapaDpi = new TwCapability(TwCap.XResolution);
      TwRC twrcDpi = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapaDpi);
      // dpi keeps the value passed in unless the source returns an enumeration container.
      if (twrcDpi == TwRC.Success)
      {
        IntPtr pCapDataDpi = GlobalLock(twCapaDpi.Handle);
        short conTypeDpi = twCapaDpi.ConType;

        // When the container type is an enumeration, the data is read as: item type at offset 0,
        // item count at 2, current index at 6, default index at 10, and 4-byte items from 14. For
        // example, a count of 3 with values 100, 150 and 300 and a current index of 1 gives dpi
        // 150.
        if ((TwOn)conTypeDpi == TwOn.Enum)
        {
          short Item2Dpi    = Marshal.ReadInt16(pCapDataDpi, 0);
          int nNumItemsDpi  = Marshal.ReadInt32(pCapDataDpi, 2);
          int CurrentIndexDpi = Marshal.ReadInt32(pCapDataDpi, 6);
          int DefaultIndexDpi = Marshal.ReadInt32(pCapDataDpi, 10);

          List<int> dpiValues = new List<int>();

          for (int i = 0; i < nNumItemsDpi; i++)
          {
            int iValue = Marshal.ReadInt32(pCapDataDpi, 14 + i * 4);
            dpiValues.Add(iValue);
          }

          dpi = dpiValues[CurrentIndexDpi];
        }

        GlobalUnlock(twCapaDpi.Handle);
        GlobalFree(twCapaDpi.Handle);
        twCapaDpi.Handle = IntPtr.Zero;
      }


      TwCapability twCapaSide = new TwCapability(TwCap.DuplexEnabled);
      TwRC twrcSide = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapaSide);
      // Starts as simplex, so a failed Get reports 1.
      side = 1;
      if (twrcSide == TwRC.Success)
      {
        IntPtr pCapDataSide = GlobalLock(twCapaSide.Handle);
        short conTypeSide = twCapaSide.ConType;

        // Read as a one-value container: item type at offset 0 and the boolean byte at 2; a value
        // of 1 turns side into 2 for duplex.
        short Item2Side = Marshal.ReadInt16(pCapDataSide, 0);
        byte Item1Side = Marshal.ReadByte(pCapDataSide, 2);
        if (Item1Side == 1) side = 2;

        GlobalUnlock(twCapaSide.Handle);
        GlobalFree(twCapaSide.Handle);
        twCapaSide.Handle = IntPtr.Zero;
      }


      // Pixel type is read as an enumeration with 2-byte items starting at offset 14.
      TwCapability twCapaColor = new TwCapability(TwCap.PixelType);
      TwRC twrcColor = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapaColor);
      IntPtr pCapDataColor = GlobalLock(twCapaColor.Handle);
      short conTypeColor = twCapaColor.ConType;

      short Item2Color = Marshal.ReadInt16(pCapDataColor, 0);
      int nNumItemsColor = Marshal.ReadInt32(pCapDataColor, 2);
      int CurrentIndexColor = Marshal.ReadInt32(pCapDataColor, 6);
      int DefaultIndexColor = Marshal.ReadInt32(pCapDataColor, 10);

      List<int> colorValues = new List<int>();

      for (int i = 0; i < nNumItemsColor; i++)
      {
        int iValue = Marshal.ReadInt16(pCapDataColor, 14 + i * 2);
        colorValues.Add(iValue);   
      }

      // Shifting down by one and wrapping -1 to 2 turns a pixel type into the nColor convention.
      // Type 0 (black and white) gives 2, type 1 (grey) gives 0 and type 2 (RGB) gives 1, which
      // undoes the (nColor + 1) % 3 mapping in TWSetCapbilities.
      color = colorValues[CurrentIndexColor]-1;
      if(color<0) color=2;

      GlobalUnlock(twCapaColor.Handle);
      GlobalFree(twCapaColor.Handle);
      twCapaColor.Handle = IntPtr.Zero;

      return true;
    }

    private void TWSetCapbilities()
    {
      // Pushes the stored settings to the open source. Each vendor-specific capability is set only
      // after a Get on it succeeds, so a source that lacks it is never sent a Set. Every Set
      // result is assigned to twrc and not checked.
      TwRC twrc = TwRC.Failure;
      TwCapability twCapa;

      TwRC twrc2 = TwRC.Failure;
      TwCapability twCapa2;

      // Serves as the value true for the boolean capabilities below.
      int iDummy = 1;

      // The branch is chosen by a case-insensitive substring of the source's product name, and the
      // first match wins; the last branch sets nothing extra.
      if (!string.IsNullOrEmpty(strScannerName))
      {
        if (strScannerName.IndexOf("Canon", StringComparison.OrdinalIgnoreCase) >= 0)
        {
          twCapa2 = new TwCapability(TwCap.CanonGrayFilter);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonGrayFilter, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CanonFilmType);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonFilmType, iDummy, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CanonAutoScanTrigger);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonAutoScanTrigger, iDummy, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CanonCarrierSheet);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonCarrierSheet, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CanonPrescan);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonPrescan, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CanonSheetAdjustment);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CanonSheetAdjustment, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }
        }
        else if (strScannerName.IndexOf("Panasonic", StringComparison.OrdinalIgnoreCase) >= 0)
        {
          twCapa2 = new TwCapability(TwCap.CustomRanCapAstroBackgroundMode);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            // This capability is set to -2 as a 32-bit integer, unlike its neighbours, which are
            // booleans.
            twCapa = new TwCapability(TwCap.CustomRanCapAstroBackgroundMode, -2, TwType.Int32);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CustomRanCapPSoloOCREx);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CustomRanCapPSoloOCREx, iDummy, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CustomRanCapPSoloOCROptionFlag);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CustomRanCapPSoloOCROptionFlag, 2, TwType.UInt16);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CustomRanCapUpdateEx);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CustomRanCapUpdateEx, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CustomRanCapSpecialType);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CustomRanCapSpecialType, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.CustomRanCapColorDropoutMode);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.CustomRanCapColorDropoutMode, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }
        }
        else if (strScannerName.IndexOf("HUAGOSCAN", StringComparison.OrdinalIgnoreCase) >= 0)
        {
          twCapa2 = new TwCapability(TwCap.OCRMode);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.OCRMode, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.HuagoOCROut);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.HuagoOCROut, 0, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.HuagoDenoise);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            int iDenoise = 0;
            twCapa = new TwCapability(TwCap.HuagoDenoise, iDenoise, TwType.UInt16);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }

          twCapa2 = new TwCapability(TwCap.GK600x);
          twrc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, twCapa2);
          if (twrc2 == TwRC.Success)
          {
            twCapa = new TwCapability(TwCap.GK600x, 1, TwType.Bool);
            twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
          }
        }
        else if (strScannerName.IndexOf("PaperStream", StringComparison.OrdinalIgnoreCase) >= 0 ||
                 strScannerName.IndexOf("Fujitsu", StringComparison.OrdinalIgnoreCase) >= 0)
        {
        }
      }

      // Maps nColor to a TWAIN pixel type: 0 gives 1 (grey), 1 gives 2 (RGB) and 2 gives 0 (black
      // and white).
      twCapa = new TwCapability(TwCap.PixelType,  (nColor + 1) % 3, TwType.UInt16);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      // Sets the bit depth to match that pixel type: 8 for grey, 24 for colour and 1 otherwise.
      twCapa = new TwCapability(TwCap.IBitDepth, nColor==0 ? 8 : (nColor==1 ? 24 : 1), TwType.UInt16);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      twCapa = new TwCapability(TwCap.XferMech, 0, TwType.UInt16);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      // The same resolution goes to both axes, so X and Y always match.
      twCapa = new TwCapability(TwCap.XResolution, nDPI, TwType.Fix32);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      twCapa = new TwCapability(TwCap.YResolution, nDPI, TwType.Fix32);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      int iCap = (int)TwCap.DuplexEnabled;
      // An odd nSide gives 0, simplex, and an even one gives 1, duplex; for example, nSide 2
      // enables duplex.
      int iSide = (nSide % 2 != 0) ? 0 : 1;
      twCapa = new TwCapability((TwCap)iCap, iSide, TwType.Bool);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      twCapa = new TwCapability(TwCap.IndicatorModeInXferState, showScanningIndicator, TwType.Bool);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      twCapa = new TwCapability(TwCap.IXferMech, nXferMesh, TwType.UInt16);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      // Automatic media sensing and automatic colour detection are both switched on regardless of
      // the stored settings.
      twCapa = new TwCapability(TwCap.AutomaticSenseMedium, 1, TwType.Bool);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);

      twCapa = new TwCapability(TwCap.AutomaticColorEnabled, 1, TwType.Bool);
      twrc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, twCapa);
    }

    /// <summary>
    /// Resets everything, stores the settings and naming values, opens the manager and the source
    /// identity as it stands, then pushes the settings. It does not enable the source; Acquire or
    /// Setup must follow. A failing step returns false and leaves any layers it has already opened
    /// open.
    /// </summary>
    public bool Initialize(IntPtr thishandle, string imageFolder, string fileTag, string stDateTime, int dpi, int side, int color)
    {
      Finish();

      this.hMainWnd = thishandle;
      this.nDPI = dpi;
      this.nSide = side;
      this.nColor = color;
      this.strImageFolder = imageFolder;
      this.strFileTag = fileTag;
      this.strScanningTime = stDateTime;

      nImageIndex = 0;

      if (!TWOpenDSM())
      {
        Debug.WriteLine("Initialize - TWOpenDSM Failed");
        return false;
      }

      if (!TWOpenDS())
      {
        Debug.WriteLine("Initialize - TWOpenDS Failed");
        return false;
      }

      TWSetCapbilities();
      return true;
    }

    /// <summary>
    /// Same as the overload above, but shows the selection dialog between opening the manager and
    /// opening the source. Folder, tag and time keep whatever values they had before.
    /// </summary>
    public bool Initialize(IntPtr thishandle, int dpi, int side, int color)
    {
      Finish();

      this.hMainWnd = thishandle;
      this.nDPI = dpi;
      this.nSide = side;
      this.nColor = color;
      nImageIndex = 0;

      if (!TWOpenDSM())
      {
        Debug.WriteLine("Initialize - TWOpenDSM Failed");
        return false;
      }

      if (!TWSelectDS())
      {
        Debug.WriteLine("Initialize - TWSelectDS Failed");
        return false;
      }

      if (!TWOpenDS())
      {
        Debug.WriteLine("Initialize - TWOpenDS Failed");
        return false;
      }

      TWSetCapbilities();
      return true;
    }

    public bool ProcessMessage(ref Message m)
    {
      // Returns false at once unless both the manager and a source are open, so messages before
      // Initialize or after Finish go straight back to the window.
      TwRC twrc = TwRC.Failure;

      // If either DSM or DS aren't open, just leave (this shouldn't happen)
      if (!bDSMOpened || !bDSOpened)
        return (false);

      winmsg.hwnd = m.HWnd;
      winmsg.message = m.Msg;
      winmsg.wParam = m.WParam;
      winmsg.lParam = m.LParam;
      // The message is copied into unmanaged memory because the source reads it through EventPtr;
      // Message is cleared first so that an earlier notification cannot be seen again.
      Marshal.StructureToPtr(winmsg, evtmsg.EventPtr, false);
      evtmsg.Message = 0;

      // See if the source is trying to close
      twrc = DSevent(twAppID, twDSID, TwDG.Control, TwDAT.Event, TwMSG.ProcessEvent, ref evtmsg);
      switch ((TwMSG)evtmsg.Message)
      {
        case TwMSG.XFerReady:
          try
          {
            // Message 28684, with nXferMesh as wParam, is posted before the transfer, and any
            // exception raised during the transfer is swallowed.
            WinAPI.PostMessage(hMainWnd, 28684u, (IntPtr)nXferMesh, IntPtr.Zero);
            DoNativeTransfer();
          }
          catch
          {
          }
          break;
        // The user closed the DS (not us)
        case TwMSG.CloseDSReq:
          // Teardown runs before the window is told, so the window sees the source already closed;
          // SendMessage waits for the window to handle message 28699.
          Finish();
          WinAPI.SendMessage(hMainWnd, 28699u, IntPtr.Zero, IntPtr.Zero);
          break;
        // The user pushed the "OFF" button on the DS UI
        case TwMSG.CloseDSOK:
          Finish();
          WinAPI.SendMessage(hMainWnd, 28698u, IntPtr.Zero, IntPtr.Zero);
          break;
      }
      // True only when the source consumed the message; otherwise the caller should handle it as
      // usual.
      return (twrc == TwRC.DSEvent);
    }

    public void Setup()
    {
      TWEnableDSUIOnly();
    }

    public void Acquire()
    {
      // Passing 0 enables the source without its own dialog.
      TWEnableDS(0);
    }

    // Close the lines of communication with the Source Manager, just shut
    // everything down.
    public void Finish()
    {
      // Runs in this order because each close step refuses to act while the layer above it is
      // still up: disable, close the source, close the manager.
      Debug.WriteLine("Finish()");
      TWDisableDS();
      TWCloseDS();
      TWCloseDSM();
    }

    public List<string> EnumAllScanners(IntPtr hwnd)
    {
      // Opens the manager with the given window handle instead of hMainWnd, and records it as open
      // so that a later Finish closes it. The manager stays open on return, and the list is empty
      // if the open fails.
      Finish();
      List<string> strScanners = new List<string>();
      TwRC twrc = DSMparent(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Parent, TwMSG.OpenDSM, ref hwnd);
      if (twrc == TwRC.Success)
      {
        bDSMOpened = true;
        TwIdentity DS = new TwIdentity();
        twrc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.GetFirst, DS);
        // One identity is reused for GetFirst and GetNext; the first result other than success
        // ends the list.
        while (twrc == TwRC.Success)
        {
          strScanners.Add(DS.ProductName);
          twrc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.GetNext, DS);
        }
      }
      return strScanners;
    }

    private void PostScanningMessage(IntPtr hWnd, int state, TwRC twRC, int pendingCount, IntPtr hBitmap, int imageIndex)
    {

      // Packs the status into a ScanningInfo with a one-based index; the message posted below
      // carries zero parameters.
      ScanningInfo info = new ScanningInfo();
      info.State = (short)twRC;
      info.Count = (int)pendingCount;
      info.Handle = (int)hBitmap;
      info.Index = imageIndex + 1;

      int cbSize = Marshal.SizeOf(typeof(ScanningInfo));
      IntPtr pInfo = Marshal.AllocHGlobal(cbSize);
      Marshal.StructureToPtr(info, pInfo, false);

      WinAPI.PostMessage(hWnd, 28685u, IntPtr.Zero, IntPtr.Zero);
    }

    // Do a Native mode transfer.
    //
    // The Native transfer mode uses a DIB to transfer the image from the DS to
    // the app.  Each transferred DIB handle is queued together with its file name.
    public void DoNativeTransfer()
    {
      // Try to transfer the image.  Remember that when we're in Native mode, the
      // answer comes in a handle, which at some point the app needs to free.
      TwRC twrc = TwRC.Failure;
      // TWAIN fills in twpx on each EndXfer, and its Count keeps the loop running.
      TwPendingXfers twpx = new TwPendingXfers();
      IntPtr hDIB = IntPtr.Zero;

      // It's a new scan, so rewind the image and image file counter
      nImageIndex = 0;
    
      // Set up our loop, we'll exit when all the pending transfers are done
      twpx.Count = 0;
      do
      {
        // Message 28696 is sent synchronously before each page is requested.
        WinAPI.SendMessage(hMainWnd, 28696u, IntPtr.Zero, IntPtr.Zero);
        
        // Get an image!
        try
        {
          // On success, hDIB holds a DIB handle that belongs to the application; this method
          // passes it to the queue without freeing it.
          twrc = DSixfer(twAppID, twDSID, TwDG.Image, TwDAT.ImageNativeXfer, TwMSG.Get, ref hDIB);
        }
        catch
        {
          break;
        }

        // Which worked?  It could have been cancelled...
        switch (twrc)
        {
          case TwRC.XferDone:
          {
            lock(bitmapQueueLock)
            {
              string fileName = string.Empty;  
              // In duplex, even indexes get _A and odd ones _B, and the page number is index / 2 +
              // 1. For example, indexes 0, 1 and 2 give 0001_A, 0001_B and 0002_A. In simplex,
              // index 0 gives 0001 with no suffix.
              if (0 == (nSide % 2))
              {
                if (0 == nImageIndex % 2)
                {
                  fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_A.bmp", strFileTag, strScanningTime, nImageIndex++ / 2 + 1));
                }
                else
                {
                  fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_B.bmp", strFileTag, strScanningTime, nImageIndex++ / 2 + 1));
                }
              }
              else
              {
                fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}.bmp", strFileTag, strScanningTime, 1 + nImageIndex++));
              }

              BitmapData bmData = new BitmapData();
              bmData.fileName = fileName;
              bmData.hBitmap = hDIB;
              // The post-increments in the file name have already run, so nIndex holds the
              // one-based count of images taken so far.
              bmData.nIndex = nImageIndex;

              // The enqueue happens under bitmapQueueLock so that a consumer on another thread
              // never sees the queue mid-change.
              bitmapQueue.Enqueue(bmData);
            }

            // Check for pending transfers...
            try
            {
              // EndXfer updates twpx.Count with the number of pages still pending, so the loop
              // exits once the source reports none.
              DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, twpx);
            }
            catch
            {
              // If no longer operational, stop scanning
              twpx.Count = 0;
            }
          }
          break;
        // Cancel, tear everything down
        case TwRC.Cancel:
          // Cancel, failure and any other code all end the transfer and force Count to zero, so
          // the loop stops after this page.
          DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, twpx);
          twpx.Count = 0;
          break;

        // Error!  Tear everything down
        case TwRC.Failure:
          DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, twpx);
          twpx.Count = 0;
          break;
        default:
          DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, twpx);
          twpx.Count = 0;
          break;
      }
      }
      while (twpx.Count != 0);
      // The source is closed once the pages are done, so ProcessMessage returns false until
      // Initialize runs again.
      Finish();
      //Post message to close scanning window
      WinAPI.PostMessage(hMainWnd, 28685u, IntPtr.Zero, IntPtr.Zero);
    }

    private string getSimpleFilename(string fullfilename)
    {
      // Returns the text after the last backslash; with no backslash, LastIndexOf gives -1 and the
      // whole string comes back.
      int iPos = fullfilename.LastIndexOf('\\');
      string fileName = fullfilename.Substring(iPos + 1);
      return fileName;
    }

    // Return actual image count output
    public int GetImageCount()
    {
      // Divides images by sides, so 6 images in duplex (nSide 2) give 3, while in simplex (nSide
      // 1) they give 6.
      return nImageIndex / nSide;
    }

    public string GetScannerName()
    {
      return strScannerName;
    }

    /// <summary>
    /// Empty if the serial read failed or the source was never opened.
    /// </summary>
    public string GetScannerSN()
    {
      return strScannerSN;
    }

    public string GetScanningTime()
    {
      return strScanningTime;
    }

    public int GetIndicator()
    {
      return showScanningIndicator;
    }

    /// <summary>
    /// Any consumer of bitmapQueue must take this lock too, because DoNativeTransfer enqueues while
    /// holding it and Queue itself is not thread-safe.
    /// </summary>
    public object bitmapQueueLock = new Object();
    /// <summary>
    /// Holds file names paired with DIB handles from native transfers; the handles are not freed by
    /// this class.
    /// </summary>
    public Queue<BitmapData> bitmapQueue = new Queue<BitmapData>(); 
  }
  //=============================================================================
}
