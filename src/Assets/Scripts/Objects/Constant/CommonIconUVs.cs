namespace FennoRo.Constant {
    using UnityEngine;

    /// <summary>共通のアイコンのUV</summary>
    public static class CommonIconUVs {
        /// <summary>0f, 0f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Gold      = new Rect(0f                , 0f       , 256f / 1024f, 128f / 256f);

        /// <summary>256 / 1024f, 0f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Mana      = new Rect(256f / 1024f      , 0f       , 256f / 1024f, 128f / 256f);

        /// <summary>512 / 1024f, 0f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Crystal   = new Rect(512f / 1024f      , 0f       , 256f / 1024f, 128f / 256f);

        /// <summary>768 / 1024f, 0f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Population = new Rect(768f / 1024f     , 0f       , 256f / 1024f, 128f / 256f);

        /// <summary>0f, 128 / 256f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Time      = new Rect(0f                , 128f / 256f, 256f / 1024f, 128f / 256f);

        /// <summary>256 / 1024f, 128 / 256f, 256 / 1024f, 128 / 256f</summary>
        public static readonly Rect Caution   = new Rect(256f / 1024f      , 128f / 256f, 256f / 1024f, 128f / 256f);
    }
}
