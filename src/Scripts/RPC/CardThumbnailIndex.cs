/*
 * Maps a 1-based character id to a slot in a thumbnail atlas and gives that slot's UV rectangle.
 * With 1024×1024 textures and 128×157 cells, integer division gives 8 columns and 6 rows, so 48
 * thumbnails per texture. Number is the 1-based texture number and Index the slot within it. The
 * slot fills row by row.
 */
namespace FennoRo.RPC
{
    /// <summary>
    /// カードサムネイルのデータインデックス
    /// カード48枚のサムネイルを１つのテクスチャに詰めている
    /// </summary>
    public struct CardThumbnailIndex
    {
        /// <summary>
        /// テクスチャファイルの横幅
        /// </summary>
        public const int IllustTextureWidth = 1024;

        /// <summary>
        /// テクスチャファイルの高さ
        /// </summary>
        public const int IllustTextureHeight = 1024;

        /// <summary>
        /// 一つのテクスチャに詰められたサムネイルの一つあたりの横幅
        /// </summary>
        public const int CardIllustX = 128;

        /// <summary>
        /// 一つのテクスチャに詰められたサムネイルの一つあたりの高さ
        /// </summary>
        public const int CardIllustY = 157;

        /// <summary>
        /// 一つのテクスチャに入るサムネイルの横数
        /// </summary>
        private const int cardIllustXNum = (IllustTextureWidth / CardIllustX);

        /// <summary>
        /// 一つのテクスチャに入るサムネイルの縦数
        /// </summary>
        private const int cardIllustYNum = (IllustTextureHeight / CardIllustY);

        /// <summary>
        /// 一つのテクスチャに入るサムネイルの総数
        /// </summary>
        private const int cardIllustTotalNum = cardIllustXNum * cardIllustYNum;

        /// <summary>
        /// テクスチャ番号
        /// </summary>
        readonly short _number;

        /// <summary>
        /// オフセット
        /// </summary>
        readonly short _index;

        /// <summary>
        /// Keeps the id exactly as passed in; the constructor decrements only its parameter copy.
        /// </summary>
        int charecterId;

        public CardThumbnailIndex(int charecterId)
        {
            this.charecterId = charecterId;
            // Converts the id to 0-based; 0 is left as is, so ids 0 and 1 both map to slot 0 of
            // texture 1.
            if (charecterId > 0)
                charecterId--;
            // e.g. id 50 becomes 49, giving Number 49/48+1 = 2 and Index 49%48 = 1.
            _number = (short)(charecterId / cardIllustTotalNum + 1);
            _index = (short)(charecterId % cardIllustTotalNum);
        }

        /// <summary>
        /// テクスチャ番号
        /// </summary>
        public int Number { get { return _number; } }

        /// <summary>
        /// インデックス
        /// </summary>
        public int Index { get { return _index; } }

        /// <summary>
        /// 本来のキャラクター番号
        /// </summary>
        public int CharecterId { get { return charecterId; } }

        /// <summary>
        /// テクスチャ左上の位置
        /// </summary>
        public float U { get { return (_index % cardIllustXNum) * CardIllustX / (float)IllustTextureWidth; } }

        /// <summary>
        /// Row offset: Index 9 sits in column 1, row 1, giving U = 128/1024 = 0.125 and V =
        /// 157/1024 ≈ 0.153.
        /// </summary>
        public float V { get { return (_index / cardIllustXNum) * CardIllustY / (float)IllustTextureHeight; } }

        /// <summary>
        /// テクスチャ上のサムネイル一つあたりの大きさ
        /// </summary>
        public float Width { get { return CardIllustX / (float)IllustTextureWidth; } }

        /// <summary>
        /// Same for every slot: 157/1024 ≈ 0.153, with Width 0.125.
        /// </summary>
        public float Height { get { return CardIllustY / (float)IllustTextureHeight; } }
    }

}
