/*
 * Plays the ending sequence. After a delay it fades four localized texts in and out one at a time,
 * pausing on each until the player confirms. It then fades in a final screen with two captions, a
 * logo and two portraits, and returns to the home session once that screen is confirmed and faded
 * out. Update drives a GameEndState machine. HandleInput and the guide button's Activated event
 * both call GuideButtonOnActivated, the only code that leaves Wait and LastScreen. Initialize must
 * run before LoadContent, because it creates the logo and caption sprites that LoadContent loads
 * and positions.
 */
using System;
using System.Collections.Generic;
using Glyph;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Papyrus.Localization;

namespace Papyrus
{
    public class GameEnd
    {
        /// <summary>
        /// Opacity step passed to Transition, toward 1 in LastScreen and toward 0 in End.
        /// </summary>
        private const float EndOpacitySpeed = 0.001f;
        private const int MarginButton = 40;
        private readonly Period _delaiBegin;
        private readonly TransitionFloat _gbOpacity;
        private readonly GuideButton _guideButton;
        /// <summary>
        /// Top-left corners of the two portraits. Each 500-wide source region is drawn at scale
        /// 0.7, or 350 units, so moving the anchor back by 175 centres the image on points at 90%
        /// and 10% of the width, 70% down.
        /// </summary>
        private readonly Vector2 _positionHina, _positionJem;
        /// <summary>
        /// Source region shared by both portrait textures, starting 500 units down each sheet.
        /// </summary>
        private readonly Rectangle _sourceJumelle;
        /// <summary>
        /// Drives the current text's opacity; Run reads its end value to tell a finished fade-in
        /// (1) from a finished fade-out (0).
        /// </summary>
        private readonly TransitionFloat _textOpacity;
        private readonly List<TextSprite> _textes;
        private TextSprite _aSuivre;
        private Texture2D _fond;
        private Texture2D _hina, _jem;
        private Sprite _logo;

        private GameEndState _state;
        /// <summary>
        /// Index of the text being shown; once it reaches _textes.Count, Run hands over to
        /// LastScreen and Draw shows no text.
        /// </summary>
        private int _textCount;
        private TextSprite _theEnd;


        public GameEnd()
        {
            _delaiBegin = new Period(1000);
            _gbOpacity = new TransitionFloat {Start = 0f, End = 1f, Duration = 200f};
            _guideButton = new GuideButton("menu-Launch", true);
            _positionHina = Resolution.VirtualSize.Multiply(0.9f, 0.7f).Substract(175);
            _positionJem = Resolution.VirtualSize.Multiply(0.1f, 0.7f).Substract(175);
            _sourceJumelle = new Rectangle(0, 500, 500, 500);
            _textOpacity = new TransitionFloat {Start = 0f, End = 1f, Duration = 1000f};
            _textes = new List<TextSprite>
            {
                new TextSprite(),
                new TextSprite(),
                new TextSprite(),
                new TextSprite()
            };

            _guideButton.Activated += GuideButtonOnActivated;
            _guideButton.IconChanged += GuideButtonOnIconChanged;
        }

        public void Initialize()
        {
            _state = GameEndState.Begin;
            _textCount = 0;
            foreach (TextSprite text in _textes)
            {
                text.Initialize();
                text.Color = Color.Black;
                text.Opacity = 0f;
            }
            _textes[0].Text = UIStrings.GameEnd1;
            _textes[1].Text = UIStrings.GameEnd2;
            _textes[2].Text = UIStrings.GameEnd3;
            _textes[3].Text = UIStrings.GameEnd4;
            _guideButton.Initialize();
            _guideButton.DisplayKeyText = false;
            _guideButton.Scale = 0.7f;
            // The logo and both captions are rebuilt on every Initialize, so LoadContent must
            // follow to give them content and positions.
            _logo = new Sprite();
            _logo.Initialize();
            _logo.Opacity = 0f;
            _theEnd = new TextSprite();
            _theEnd.Initialize();
            _theEnd.Text = UIStrings.GameEnd5;
            _theEnd.Color = Color.Gray;
            _theEnd.Opacity = 0f;
            _aSuivre = new TextSprite();
            _aSuivre.Initialize();
            _aSuivre.Text = UIStrings.GameEnd6;
            _aSuivre.Color = Color.Gray;
            _aSuivre.Opacity = 0f;
            // Resetting both transitions and the delay lets the sequence be replayed from the
            // start.
            _textOpacity.Reset(false);
            _gbOpacity.Reset(false);
            _delaiBegin.Init();
        }

        public void LoadContent(ContentLibrary content)
        {
            _fond = content.GetTexture("square");
            foreach (TextSprite text in _textes)
            {
                text.LoadContent(content, "texteFlottant");
                text.Center = Resolution.VirtualSize / 2;
            }
            _logo.LoadContent(content, "homescreen-logo");
            _logo.Center = Resolution.VirtualSize.Divide(2, 3);
            _jem = content.GetTexture("jem");
            _hina = content.GetTexture("hina");
            _theEnd.LoadContent(content, "texteFlottant");
            // Centred horizontally at two thirds of the height by subtracting half the measured
            // text size; _aSuivre below uses seven eighths.
            _theEnd.Position = Resolution.VirtualSize.Multiply(0.5f, 2f/3f) - _theEnd.MeasureString()/2;
            _aSuivre.LoadContent(content, "texteFlottant");
            _aSuivre.Position = Resolution.VirtualSize.Multiply(0.5f, 0.875f) - _aSuivre.MeasureString() / 2;
            _guideButton.LoadContent(content, "mouse-left", "button-a");
        }

        public void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case GameEndState.Begin:
                    _delaiBegin.Update(gameTime);
                    if (_delaiBegin.IsEnd)
                    {
                        _state = GameEndState.Run;
                    }
                    break;
                case GameEndState.Run:
                    if (_textCount < _textes.Count)
                    {
                        // Only the current text follows the transition; earlier texts keep the
                        // near-zero opacity their fade-out left.
                        _textes[_textCount].Opacity = _textOpacity.Update(gameTime);
                        if (_textOpacity.IsEnd)
                        {
                            // Exact endpoint checks. At 0 the text has faded out, so the direction
                            // flips back to fade-in and the next text takes over. At 1 it has
                            // faded in, and the sequence pauses in Wait until a confirmation
                            // reverses it.
                            if (Math.Abs(_textOpacity) < float.Epsilon)
                            {
                                _textOpacity.ToggleReverse();
                                _textCount++;
                            }
                            else if (Math.Abs(_textOpacity - 1f) < float.Epsilon)
                            {
                                _state = GameEndState.Wait;
                            }
                        }
                    }
                    else
                    {
                        // All four texts are done, so the final screen begins.
                        _state = GameEndState.LastScreen;
                    }
                    break;
                case GameEndState.LastScreen:
                    _theEnd.Opacity = _theEnd.Opacity.Transition(1, EndOpacitySpeed, gameTime);
                    // Captions, logo and portraits all share _theEnd's opacity, so the final
                    // screen fades as one.
                    _aSuivre.Opacity = _theEnd.Opacity;
                    _logo.Opacity = _theEnd.Opacity;
                    _guideButton.Opacity = _theEnd.Opacity;
                    break;
                case GameEndState.End:
                    _theEnd.Opacity = _theEnd.Opacity.Transition(0, EndOpacitySpeed, gameTime);
                    _aSuivre.Opacity = _theEnd.Opacity;
                    _logo.Opacity = _theEnd.Opacity;
                    _guideButton.Opacity = _theEnd.Opacity;
                    // Once the final screen is fully faded out, control passes to the home
                    // session.
                    if (Math.Abs(_theEnd.Opacity) < float.Epsilon)
                    {
                        SessionManager.State = SessionState.Home;
                    }
                    break;
            }
            _guideButton.Update(gameTime);
            // Assigned after the switch, so this is the opacity the button ends each update with.
            // _gbOpacity gets true in every state except Wait and LastScreen, the same flag
            // LogoScreen passes for its fade-out. The button therefore shows only where a
            // confirmation is accepted.
            _guideButton.Opacity = _gbOpacity.Update(gameTime, _state != GameEndState.Wait && _state != GameEndState.LastScreen);
        }

        public void HandleInput(InputManager input)
        {
            // Either action confirms directly, alongside clicks the guide button reports through
            // Activated.
            if (input.IsActionDownNow("menu-Launch") || input.IsActionDownNow("menu-Clic"))
            {
                GuideButtonOnActivated(this, EventArgs.Empty);
            }
            _guideButton.HandleInput(input);
        }

        private void GuideButtonOnActivated(object sender, EventArgs eventArgs)
        {
            // Confirmation is ignored while a fade or delay is running, so extra presses cannot
            // skip texts.
            if (_state != GameEndState.Wait && _state != GameEndState.LastScreen)
            {
                return;
            }
            _textOpacity.ToggleReverse();
            // From Wait, the reversed transition fades the current text out; from LastScreen, the
            // final screen starts fading out.
            _state = _state == GameEndState.Wait ? GameEndState.Run : GameEndState.End;
        }

        private void GuideButtonOnIconChanged(object sender, EventArgs eventArgs)
        {
            // Keeps the button in the bottom-right corner, 40 units in from both edges; e.g. a
            // 1280×720 virtual size and a 64×64 hitbox give (1176, 616).
            _guideButton.Position = Resolution.VirtualSize - _guideButton.Hitbox.Size().ToVector2().Add(MarginButton);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw the scene.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, Resolution.GetTransformationMatrix());
            // Background stretched 50 units past every edge of the virtual area.
            spriteBatch.Draw(_fond, new Rectangle(-50, -50, (int)Resolution.VirtualSize.X + 100, (int)Resolution.VirtualSize.Y + 100), Color.White);
            if (_textCount < _textes.Count) { _textes[_textCount].Draw(spriteBatch); }
            _theEnd.Draw(spriteBatch);
            _aSuivre.Draw(spriteBatch);
            _logo.Draw(spriteBatch);
            // Portraits are tinted by the final screen's opacity so they appear with it; jem is
            // mirrored horizontally.
            spriteBatch.Draw(_jem, _positionJem, _sourceJumelle, Color.White * _theEnd.Opacity, 0, Vector2.Zero, 0.7f, SpriteEffects.FlipHorizontally, 0);
            spriteBatch.Draw(_hina, _positionHina, _sourceJumelle, Color.White * _theEnd.Opacity, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 0);
            _guideButton.Draw(spriteBatch);
            spriteBatch.End();
        }

        #region Nested type: GameEndState

        private enum GameEndState
        {
            Begin,
            Run,
            Wait,
            LastScreen,
            End
        }

        #endregion
    }
}
