/*
 * Maps a button's logical state and visibility to an atlas frame on a bordered sprite, and is
 * shared by the three common button components. The constructor stores the sprite, border, atlas
 * and five frame indices, sets the sprite size, and applies the starting frame as if the button
 * were visible. After that, the owning component calls SetGUIBorder on each state or visibility
 * change and calls SetSize on each resize.
 */
namespace FennoRo.Views
{
    public class CommonUIButtonStateChanger
    {
        private readonly exSpriteBorder _buttonExSprite;
        private readonly exGUIBorder _exBorder;
        private readonly exAtlas _atlas;
        private int _normalAtlasIndex;
        private int _overAtlasIndex;
        private int _activeAtlasIndex;
        private int _disabledAtlasIndex;
        private int _deactiveAtlasIndex;

        /// <summary>
        /// buttonExSprite must not be null, because its width and height are written right away.
        /// </summary>
        public CommonUIButtonStateChanger(
            exSpriteBorder buttonExSprite, exGUIBorder exBorder,
            int normalAtlasIndex, int overAtlasIndex, int activeAtlasIndex, int disabledAtlasIndex, int deactiveAtlasIndex,
            exAtlas atlas, float width, float height, CommonUIButtonState defaultState)
        {
            _buttonExSprite = buttonExSprite;
            _exBorder = exBorder;
            _normalAtlasIndex = normalAtlasIndex;
            _overAtlasIndex = overAtlasIndex;
            _activeAtlasIndex = activeAtlasIndex;
            _disabledAtlasIndex = disabledAtlasIndex;
            _deactiveAtlasIndex = deactiveAtlasIndex;
            _atlas = atlas;
            buttonExSprite.width = width;
            buttonExSprite.height = height;
            SetGUIBorder(defaultState, true);
        }

        /// <summary>
        /// When isActive is false, the deactive frame takes priority over every state. An active
        /// call with a state outside the four cases leaves the current frame as it is.
        /// </summary>
        public void SetGUIBorder(CommonUIButtonState state, bool isActive)
        {
            if (isActive)
            {
                switch (state)
                {
                    case CommonUIButtonState.Normal:
                        _buttonExSprite.SetBorder(_exBorder, _atlas, _normalAtlasIndex);
                        break;
                    case CommonUIButtonState.Over:
                        _buttonExSprite.SetBorder(_exBorder, _atlas, _overAtlasIndex);
                        break;
                    case CommonUIButtonState.Active:
                        _buttonExSprite.SetBorder(_exBorder, _atlas, _activeAtlasIndex);
                        break;
                    case CommonUIButtonState.Disabled:
                        _buttonExSprite.SetBorder(_exBorder, _atlas, _disabledAtlasIndex);
                        break;
                }
            }
            else
            {
                _buttonExSprite.SetBorder(_exBorder, _atlas, _deactiveAtlasIndex);
            }
        }

        /// <summary>
        /// Only resizes the sprite; the current frame is not applied again.
        /// </summary>
        public void SetSize(float width, float height)
        {
            _buttonExSprite.width = width;
            _buttonExSprite.height = height;
        }
    }
}
