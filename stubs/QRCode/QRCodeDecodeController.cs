// Replacement for the QR scanner asset: the decoder reads its device camera's frame with ZXing.Net.
// DeviceCameraController is the device camera's plain stand-in.
using UnityEngine;
using ZXing;

/// <summary>
/// The frame in front of the device camera, as BGRA pixels, held there by the host.
/// </summary>
public class DeviceCameraController : MonoBehaviour {
    public byte[] pixels;
    public int width;
    public int height;
}

/// <summary>
/// After StartWork, decodes the camera's frame each frame while the camera's object is active; on a
/// result it stops and raises onQRScanFinished.
/// </summary>
public class QRCodeDecodeController : MonoBehaviour {
    public delegate void QRScanFinished(string str);
    public event QRScanFinished onQRScanFinished;

    public DeviceCameraController e_DeviceController;
    BarcodeReaderGeneric reader = new BarcodeReaderGeneric();
    bool working;

    public void StartWork() {
        working = true;
    }

    public void StopWork() {
        working = false;
    }

    /// <summary>
    /// Clears the frame, so a new scan starts from an empty view.
    /// </summary>
    public void Reset() {
        e_DeviceController.pixels = null;
    }

    void Update() {
        if (!working || !e_DeviceController.gameObject.activeSelf || e_DeviceController.pixels == null) return;
        Result result = reader.Decode(new RGBLuminanceSource(e_DeviceController.pixels, e_DeviceController.width, e_DeviceController.height, RGBLuminanceSource.BitmapFormat.BGRA32));
        if (result != null) {
            working = false;
            if (onQRScanFinished != null) onQRScanFinished(result.Text);
        }
    }
}
