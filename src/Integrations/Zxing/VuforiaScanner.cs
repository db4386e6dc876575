/*
 * Decodes QR codes from the Vuforia camera's frames and reports each decoded text through
 * OnScanned. StartScan clears the scanned flag and creates one scanner object kept across scene
 * loads; Update then tries each frame until a code is read. The static flag stops further decoding
 * until RestartScan or StartScan clears it, and EndScane destroys the scanner object.
 */
using System;
using UnityEngine;
using Vuforia;
using ZXing;

namespace Integrations.Zxing
{
    /// <summary>
    /// While scanning, reads the Vuforia camera's picture each frame and sends the text of the
    /// first QR code found to OnScanned; the next code is read only after RestartScan.
    /// </summary>
    public class VuforiaScanner : MonoBehaviour
    {
        public static event Action<string> OnScanned;

        static VuforiaScanner scanner;
        static bool scanned;

        /// <summary>
        /// Limited to QR codes, so other barcode formats in view are ignored.
        /// </summary>
        BarcodeReaderGeneric reader = new BarcodeReaderGeneric { Options = { PossibleFormats = new[] { BarcodeFormat.QR_CODE } } };

        public static void StartScan()
        {
            scanned = false;
            if (scanner == null)
            {
                GameObject gobj = new GameObject("VuforiaScanner");
                DontDestroyOnLoad(gobj);
                scanner = gobj.AddComponent<VuforiaScanner>();
            }
        }

        public static void RestartScan()
        {
            scanned = false;
        }

        public static void EndScane()
        {
            if (scanner != null)
            {
                Destroy(scanner.gameObject);
                scanner = null;
            }
        }

        void Update()
        {
            byte[] rgb;
            int width, height;
            // Nothing is decoded once a code has been read or when GetFrame returns no frame.
            if (scanned || !CameraDevice.Instance.GetFrame(out rgb, out width, out height))
            {
                return;
            }
            Result result = reader.Decode(rgb, width, height, RGBLuminanceSource.BitmapFormat.RGB24);
            if (result != null)
            {
                // The flag is set before the event is raised, so a handler calling RestartScan
                // re-enables scanning.
                scanned = true;
                if (OnScanned != null)
                {
                    OnScanned(result.Text);
                }
            }
        }
    }
}
