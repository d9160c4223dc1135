// Stand-in for the cross-promotion service (no network here): logs that the promo was asked for
using UnityEngine;

namespace Services
{
    public static class PromoService
    {
        public static void Show()
        {
            Debug.Log("Promo: show cross-promotion");
        }
    }
}
