using System.Windows;

namespace Fenletor.CalvaZa.Core.View.EndPresentationDialog
{
    /// <summary>
    /// EndPresentationDialogの結果
    /// </summary>
    public enum EndPresentationDialogResult
    {
        /// <summary>
        /// ファイル公開ダイアログを開き、保存する場合
        /// </summary>
        Save,
        /// <summary>
        /// 中断しプレゼンテーション選択画面に戻る場合
        /// </summary>
        Pause
    }

    /// <summary>
    /// ボタンをクリックしたときのデリゲート
    /// </summary>
    /// <param name="result"></param>
    public delegate void Event_ButtonClicked(EndPresentationDialogResult result);

    /// <summary>
    /// EndPresentationDialogのインターフェイス
    /// </summary>
    public interface IEndPresentationDialog
    {
        /// <summary>
        /// ボタンをクリックしたときに発生するイベント
        /// </summary>
        event Event_ButtonClicked ButtonClicked;

        /// <summary>
        /// モーダル表示
        /// </summary>
        void Show();
    }
}
