using UnityEngine;

namespace JALRERA.Manager
{
    public static class UniWebViewExtensions
    {
        /// <summary>
        /// Fits the web view to a box of the canvas: size and top in canvas units, offsetX from the
        /// canvas centre. The canvas units are scaled to the screen by the canvas rect.
        /// </summary>
        public static void AutoWebViewInsets(this UniWebView webView, RectTransform canvas, int top, int offsetX, Vector2 size)
        {
            float scaleX = UniWebViewHelper.screenWidth / canvas.rect.width;
            float scaleY = UniWebViewHelper.screenHeight / canvas.rect.height;

            int insetTop = (int)(top * scaleY);
            int insetLeft = (int)((canvas.rect.width - size.x) / 2 * scaleX + offsetX * scaleX);
            int insetBottom = UniWebViewHelper.screenHeight - insetTop - (int)(size.y * scaleY);
            int insetRight = UniWebViewHelper.screenWidth - insetLeft - (int)(size.x * scaleX);

            webView.insets = new UniWebViewEdgeInsets(insetTop, insetLeft, insetBottom, insetRight);
        }
    }
}
