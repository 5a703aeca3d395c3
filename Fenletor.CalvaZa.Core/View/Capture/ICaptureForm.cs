using System.Windows;
using Fenletor.CalvaZa.Capture;

namespace Fenletor.CalvaZa.Core.View.Capture
{
    /// <summary>
    /// CaptureFormの操作をする為のインターフェイス
    /// </summary>
    public interface ICaptureForm
    {
        /// <summary>
        /// ビデオデバイスを取得します
        /// </summary>
        IVideoDevice VideoDevice { get; }
        /// <summary>
        /// オーディオデバイスを取得します
        /// </summary>
        IAudioDevice AudioDevice { get; }
        /// <summary>
        /// ボリュームを取得します
        /// </summary>
        int Volume { get; }
        /// <summary>
        /// DVキャプチャの場合はtrue、それ以外はfalseを返します
        /// </summary>
        bool IsDVCapture { get; }
    }
}
