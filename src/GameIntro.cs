/*
 * Plays the opening sequence. After a delay it fades three localized texts in and out one at a
 * time, pausing on each fully shown text until the player confirms. It then waits one more delay
 * and switches the session to the game. Update runs a GameIntroState machine, and both HandleInput
 * and the guide button's Activated event call GuideButtonOnActivated, which acts only in Wait.
 * Initialize resets the state, counter, transitions and delays so the sequence can be replayed.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Localization;

namespace Papyrus
{
    public class GameIntro
    {
        private const int MarginButton = 40;
        private readonly Period _delaiBegin;
        private readonly Period _delaiEnd;
        private readonly TransitionFloat _gbOpacity;
        private readonly GuideButton _guideButton;
        /// <summary>
        /// Its end value, 0 or 1, tells Run whether the current text has just faded out or just
        /// faded in.
        /// </summary>
        private readonly TransitionFloat _textOpacity;
        private readonly List<TextSprite> _textes;
        private Texture2D _fond;

        private GameIntroState _state;
        private int _textCount;


        public GameIntro()
        {
            _delaiBegin = new Period(1000);
            _delaiEnd = new Period(1000);
            _gbOpacity = new TransitionFloat {Start = 0f, End = 1f, Duration = 200f};
            _guideButton = new GuideButton("menu-Clic", false);
            _textOpacity = new TransitionFloat {Start = 0f, End = 1f, Duration = 1000f};
            _textes = new List<TextSprite>
            {
                new TextSprite(),
                new TextSprite(),
                new TextSprite()
            };

            _guideButton.Activated += GuideButtonOnActivated;
            _guideButton.IconChanged += GuideButtonOnIconChanged;
        }

        public void Initialize()
        {
            _state = GameIntroState.Begin;
            _textCount = 0;
            foreach (TextSprite text in _textes)
            {
                text.Initialize();
                text.Color = Color.Black;
                text.Opacity = 0f;
            }
            _textes[0].Text = UIStrings.GameIntro1;
            _textes[1].Text = UIStrings.GameIntro2;
            _textes[2].Text = UIStrings.GameIntro3;
            _guideButton.Initialize();
            _guideButton.DisplayKeyText = false;
            _guideButton.Scale = 0.7f;
            _textOpacity.Reset(false);
            _gbOpacity.Reset(false);
            _delaiBegin.Init();
            _delaiEnd.Init();
        }

        public void LoadContent(ContentLibrary content)
        {
            _fond = content.GetTexture("square");
            foreach (TextSprite text in _textes)
            {
                text.LoadContent(content, "texteFlottant");
                text.Center = Resolution.VirtualSize / 2;
            }
            _guideButton.LoadContent(content, "mouse-left", "button-a");
        }

        public void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case GameIntroState.Begin:
                    _delaiBegin.Update(gameTime);
                    if (_delaiBegin.IsEnd)
                    {
                        _state = GameIntroState.Run;
                    }
                    break;
                case GameIntroState.Run:
                    if (_textCount < _textes.Count)
                    {
                        _textes[_textCount].Opacity = _textOpacity.Update(gameTime);
                        if (_textOpacity.IsEnd)
                        {
                            // At 0 the current text has faded out: the transition turns back to
                            // fade-in and the next text starts. At 1 the text is fully shown and
                            // the sequence waits for confirmation.
                            if (Math.Abs(_textOpacity) < float.Epsilon)
                            {
                                _textOpacity.ToggleReverse();
                                _textCount++;
                            }
                            else if (Math.Abs(_textOpacity - 1f) < float.Epsilon)
                            {
                                _state = GameIntroState.Wait;
                            }
                        }
                    }
                    else
                    {
                        // With all three texts shown, End waits on _delaiEnd before the session
                        // moves to the game.
                        _state = GameIntroState.End;
                    }
                    break;
                case GameIntroState.End:
                    _delaiEnd.Update(gameTime);
                    if (_delaiEnd.IsEnd)
                    {
                        SessionManager.State = SessionState.Game;
                    }
                    break;
            }
            _guideButton.Update(gameTime);
            // _gbOpacity gets true in every state but Wait, so the button fades in only while a
            // confirmation is expected.
            _guideButton.Opacity = _gbOpacity.Update(gameTime, _state != GameIntroState.Wait);
        }

        public void HandleInput(InputManager input)
        {
            // Either action confirms, alongside the button's own Activated event; the handler
            // ignores both outside Wait.
            if (input.IsActionDownNow("menu-Launch") || input.IsActionDownNow("menu-Clic"))
            {
                GuideButtonOnActivated(this, EventArgs.Empty);
            }
            _guideButton.HandleInput(input);
        }

        private void GuideButtonOnActivated(object sender, EventArgs eventArgs)
        {
            if (_state != GameIntroState.Wait)
            {
                return;
            }
            // Reversing sends the current text into its fade-out; Run advances _textCount when the
            // value reaches 0.
            _textOpacity.ToggleReverse();
            _state = GameIntroState.Run;
        }

        private void GuideButtonOnIconChanged(object sender, EventArgs eventArgs)
        {
            // Bottom-right placement: virtual size minus the hitbox size plus a 40-unit margin.
            _guideButton.Position = Resolution.VirtualSize - _guideButton.Hitbox.Size().ToVector2().Add(MarginButton);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw the scene.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
            // Background rectangle overhangs each edge by 50 units.
            spriteBatch.Draw(_fond, new Rectangle(-50, -50, (int)Resolution.VirtualSize.X + 100, (int)Resolution.VirtualSize.Y +  100), Color.White);
            // All texts are drawn, but only the current one has visible opacity. Earlier ones were
            // left near 0 by their fade-out, and later ones still hold the 0 set in Initialize.
            foreach (TextSprite text in _textes)
            {
                text.Draw(spriteBatch);
            }
            _guideButton.Draw(spriteBatch);
            spriteBatch.End();
        }

        #region Nested type: GameIntroState

        private enum GameIntroState
        {
            Begin,
            Run,
            Wait,
            End
        }

        #endregion
    }
}
