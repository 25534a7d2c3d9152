/*
 * Holds the script commands as static functions that act on the game through the static Jeu
 * reference and on the Glyph Camera and AudioManager. Each returns a bool. Most commands act at
 * once and return true. The move, zoom, fade and wait commands set a goal and return false until
 * that goal is reached, so their completion is only known by calling them again.
 */
namespace Papyrus
{
    public struct Cmd
    {
        #region Inventaire

        /// <summary>
        /// If the player object is not a Jumelle, nothing is added, but the command still reports
        /// success. Otherwise a new Item is built from the name, initialized before its content is
        /// loaded, and placed in that Jumelle's Inventaire.
        /// </summary>
        public static bool cmd_inventory_add(string name)
        {
            // ReSharper disable once UseMethodIsInstanceOfType
            if (!(Jeu.Joueur is Jumelle)) return true;
            Item item = new Item();
            item.Initialize(name);
            item.LoadContent(Jeu.ContentLibrary);
            (Jeu.Joueur as Jumelle).Inventaire.AddItem(item);
            return true;
        }
        #endregion

        #region IA

        public static bool cmd_ai_enable(bool b)
        {
            Jeu.AI.Enabled = b;
            return true;
        }

        public static bool cmd_ai_position(int x, int y, int c)
        {
            Jeu.AI.Initialize(x, y, c);
            return true;
        }

        /// <summary>
        /// Setting DestinationPara alone is not enough: the behavior is also switched to
        /// Destination, which replaces any other current behavior.
        /// </summary>
        public static bool cmd_ai_destination(int x, int y)
        {
            Jeu.AI.DestinationPara = new Microsoft.Xna.Framework.Point(x, y);
            Jeu.AI.Comportement = ComportementTypeIA.Destination;
            return true;
        }

        public static bool cmd_ai_route_clear()
        {
            Jeu.AI.Parcours.Clear();
            return true;
        }

        /// <summary>
        /// Points are appended in call order, so a route from an earlier script keeps growing
        /// unless cmd_ai_route_clear runs first.
        /// </summary>
        public static bool cmd_ai_route_add(int x, int y)
        {
            Jeu.AI.Parcours.Add(new Microsoft.Xna.Framework.Point(x, y));
            return true;
        }

        /// <summary>
        /// A name that matches no case leaves Comportement unchanged and still returns true.
        /// Matching is case-sensitive, because a C# string switch compares with ordinal equality.
        /// </summary>
        public static bool cmd_ai_behavior(string name)
        {
            switch (name)
            {
                case "attendre":
                    Jeu.AI.Comportement = ComportementTypeIA.Attendre;
                    break;
                case "suivre":
                    Jeu.AI.Comportement = ComportementTypeIA.Suivre;
                    break;
                case "destination":
                    Jeu.AI.Comportement = ComportementTypeIA.Destination;
                    break;
                case "parcours":
                    Jeu.AI.Comportement = ComportementTypeIA.Parcours;
                    break;
                case "agressif":
                    Jeu.AI.Comportement = ComportementTypeIA.Agressif;
                    break;
            }
            return true;
        }

        public static bool cmd_ai_jem_affect(bool b)
        {
            Jeu.AI.PouvoirJemAffect = b;
            return true;
        }
        #endregion

        #region Object

        /// <summary>
        /// Sets both coordinates of the target. It returns true only when Center equals Destination
        /// exactly. Nothing here moves the object, so the result stays false until a later call
        /// finds it has arrived.
        /// </summary>
        public static bool cmd_object_move_set(Glyph.GameObject o, int x, int y)
        {
            // Fonction dépendante de la durée du dernier loop
            o.Destination = new Microsoft.Xna.Framework.Vector2(x, y);
            return o.Center == o.Destination;
        }

        /// <summary>
        /// The Y coordinate comes from the current Destination, not from Center, so a pending
        /// vertical target is kept.
        /// </summary>
        public static bool cmd_object_move_x(Glyph.GameObject o, int x)
        {
            // Fonction dépendante de la durée du dernier loop
            o.Destination = new Microsoft.Xna.Framework.Vector2(x, o.Destination.Y);
            return o.Center == o.Destination;
        }

        public static bool cmd_object_move_y(Glyph.GameObject o, int y)
        {
            // Fonction dépendante de la durée du dernier loop
            o.Destination = new Microsoft.Xna.Framework.Vector2(o.Destination.X, y);
            return o.Center == o.Destination;
        }

        /// <summary>
        /// Unlike the move commands, this sets the target and reports success at once, without
        /// waiting for arrival.
        /// </summary>
        public static bool cmd_object_destination_set(Glyph.GameObject o, int x, int y)
        {
            o.Destination = new Microsoft.Xna.Framework.Vector2(x, y);
            return true;
        }

        public static bool cmd_object_destination_x(Glyph.GameObject o, int x)
        {
            o.Destination = new Microsoft.Xna.Framework.Vector2(x, o.Destination.Y);
            return true;
        }

        public static bool cmd_object_destination_y(Glyph.GameObject o, int y)
        {
            o.Destination = new Microsoft.Xna.Framework.Vector2(o.Destination.X, y);
            return true;
        }

        /// <summary>
        /// Position is written directly and Destination is left as it was.
        /// </summary>
        public static bool cmd_object_position_set(Glyph.GameObject o, int x, int y)
        {
            o.Position = new Microsoft.Xna.Framework.Vector2(x, y);
            return true;
        }

        public static bool cmd_object_position_x(Glyph.GameObject o, int x)
        {
            o.Position = new Microsoft.Xna.Framework.Vector2(x, o.Position.Y);
            return true;
        }

        public static bool cmd_object_position_y(Glyph.GameObject o, int y)
        {
            o.Position = new Microsoft.Xna.Framework.Vector2(o.Position.X, y);
            return true;
        }
        #endregion

        #region Tutorial

        public static bool cmd_tutorial_move()
        {
            Guide.MoveLeft.Enable = true;
            Guide.MoveRight.Enable = true;
            return true;
        }

        /// <summary>
        /// Stop is called on both guides rather than setting Enable back to false.
        /// </summary>
        public static bool cmd_stop_tutorial_move()
        {
            Guide.MoveLeft.Stop();
            Guide.MoveRight.Stop();
            return true;
        }

        public static bool cmd_tutorial_sauter()
        {
            Guide.Jump.Enable = true;
            return true;
        }

        public static bool cmd_tutorial_pouvoir()
        {
            Guide.Power.Enable = true;
            return true;
        }
        #endregion

        #region Musique et bruitages

        public static bool cmd_music_play(string name)
        {
            Glyph.AudioManager.Play(name);
            return true;
        }

        public static bool cmd_music_stop()
        {
            Glyph.AudioManager.Stop();
            return true;
        }

        /// <summary>
        /// The script volume is given in tenths: 7 becomes 0.7 and 10 becomes 1.0.
        /// </summary>
        public static bool cmd_music_volume(int v)
        {
            Glyph.AudioManager.Volume = v / 10f;
            return true;
        }
        #endregion

        #region Camera

        /// <summary>
        /// True gives the camera to scripts; false returns it to Free mode.
        /// </summary>
        public static bool cmd_camera_script(bool b)
        {
            Glyph.Camera.Mode = b ? Glyph.CameraMode.Script : Glyph.CameraMode.Free;
            return true;
        }
        
        /// <summary>
        /// Only ZoomGoal is set: true gives 1 and false gives 0.5. The result turns true once Zoom
        /// is within 0.000001 of the goal, so a float that never lands exactly on the goal still
        /// completes.
        /// </summary>
        public static bool cmd_camera_zoom(bool b)
        {
            // Fonction dépendante de la durée du dernier loop
            Glyph.Camera.ZoomGoal = b ? 1f : 0.5f;
            return System.Math.Abs(Glyph.Camera.Zoom - Glyph.Camera.ZoomGoal) < 0.000001;
        }

        /// <summary>
        /// Setting Zoom and ZoomGoal together makes the change instant and leaves no gap between
        /// them to close.
        /// </summary>
        public static bool cmd_camera_zoom_now(bool b)
        {
            Glyph.Camera.Zoom = b ? 1f : 0.5f;
            Glyph.Camera.ZoomGoal = Glyph.Camera.Zoom;
            return true;
        }

        /// <summary>
        /// The requested point goes through CorrectionEdges with the level size before it is
        /// stored. The completion check therefore compares Center with the corrected point, not
        /// with the raw x and y.
        /// </summary>
        public static bool cmd_camera_move_set(int x, int y)
        {
            // Fonction dépendante de la durée du dernier loop
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(x, y), Jeu.Level.Size);
            return Glyph.Camera.Center == Glyph.Camera.Destination;
        }

        /// <summary>
        /// The other axis is taken from the camera's current Center, not from its previous
        /// Destination, so any pending vertical target is replaced.
        /// </summary>
        public static bool cmd_camera_move_x(int x)
        {
            // Fonction dépendante de la durée du dernier loop
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(x, Glyph.Camera.Center.Y), Jeu.Level.Size);
            return Glyph.Camera.Center == Glyph.Camera.Destination;
        }

        public static bool cmd_camera_move_y(int y)
        {
            // Fonction dépendante de la durée du dernier loop
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(Glyph.Camera.Center.X, y), Jeu.Level.Size);
            return Glyph.Camera.Center == Glyph.Camera.Destination;
        }

        /// <summary>
        /// The target is the player's Center at the moment of each call, so repeated calls follow a
        /// moving player.
        /// </summary>
        public static bool cmd_camera_move_player()
        {
            // Fonction dépendante de la durée du dernier loop
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(Jeu.Joueur.Center, Jeu.Level.Size);
            return Glyph.Camera.Center == Glyph.Camera.Destination;
        }

        /// <summary>
        /// Applies the same edge correction as cmd_camera_move_set but reports success immediately.
        /// </summary>
        public static bool cmd_camera_destination_set(int x, int y)
        {
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(x, y), Jeu.Level.Size);
            return true;
        }

        public static bool cmd_camera_destination_x(int x)
        {
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(x, Glyph.Camera.Center.Y), Jeu.Level.Size);
            return true;
        }

        public static bool cmd_camera_destination_y(int y)
        {
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(new Microsoft.Xna.Framework.Vector2(Glyph.Camera.Center.X, y), Jeu.Level.Size);
            return true;
        }

        public static bool cmd_camera_destination_player()
        {
            Glyph.Camera.Destination = Glyph.Camera.CorrectionEdges(Jeu.Joueur.Center, Jeu.Level.Size);
            return true;
        }
        #endregion

        #region Attendre
        /// <summary>
        /// This frame time is shared with cmd_wait, which passes it straight to Period.Update. It
        /// must be assigned before any wait command runs.
        /// </summary>
        public static Microsoft.Xna.Framework.GameTime RefGameTime { get; set; }

        /// <summary>
        /// The same Period instance has to be passed on every call for its progress to build up.
        /// Its Update result becomes the command's result.
        /// </summary>
        public static bool cmd_wait(Glyph.Period p)
        {
            return p.Update(RefGameTime);
        }
        #endregion

        #region Jumelle

        public static bool cmd_player_layer(int l)
        {
            Jeu.Joueur.Layer = l;
            return true;
        }

        /// <summary>
        /// Follows the same pattern as cmd_object_move_set, applied to the player.
        /// </summary>
        public static bool cmd_player_move_set(int x, int y)
        {
            // Fonction dépendante de la durée du dernier loop
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(x, y);
            return Jeu.Joueur.Center == Jeu.Joueur.Destination;
        }

        /// <summary>
        /// The Y coordinate comes from the player's current Destination, so a pending vertical
        /// target is kept.
        /// </summary>
        public static bool cmd_player_move_x(int x)
        {
            // Fonction dépendante de la durée du dernier loop
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(x, Jeu.Joueur.Destination.Y);
            return Jeu.Joueur.Center == Jeu.Joueur.Destination;
        }

        public static bool cmd_player_move_y(int y)
        {
            // Fonction dépendante de la durée du dernier loop
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(Jeu.Joueur.Destination.X, y);
            return Jeu.Joueur.Center == Jeu.Joueur.Destination;
        }

        public static bool cmd_player_destination_set(int x, int y)
        {
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(x, y);
            return true;
        }

        public static bool cmd_player_destination_x(int x)
        {
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(x, Jeu.Joueur.Destination.Y);
            return true;
        }

        public static bool cmd_player_destination_y(int y)
        {
            Jeu.Joueur.Destination = new Microsoft.Xna.Framework.Vector2(Jeu.Joueur.Destination.X, y);
            return true;
        }

        /// <summary>
        /// Moves the player at once; Destination is not changed.
        /// </summary>
        public static bool cmd_player_position(int x, int y)
        {
            Jeu.Joueur.Position = new Microsoft.Xna.Framework.Vector2(x, y);
            return true;
        }
        
        /// <summary>
        /// Init clears the stock and then adds e Blanche energies through StockEnergie.Add, which
        /// is all or nothing. With Size 5, cmd_player_energy(6) leaves the stock empty while this
        /// command still returns true.
        /// </summary>
        public static bool cmd_player_energy(int e)
        {
            Jeu.Joueur.StockEnergie.Init(e);
            return true;
        }
        #endregion

        #region Générale

        #region Référentiel
        /// <summary>
        /// Most commands here read this static game reference, so it must be set before any of them
        /// runs.
        /// </summary>
        public static Jeu Jeu { get; set; }
        #endregion

        public static bool cmd_control(bool b)
        {
            Jeu.Joueur.IsControl = b;
            return true;
        }

        /// <summary>
        /// Looks the trigger up by name in ScriptManager.Triggers and changes only its Actif flag.
        /// </summary>
        public static bool cmd_trigger(string name, bool b)
        {
            Jeu.ScriptManager.Triggers[name].Actif = b;
            return true;
        }

        /// <summary>
        /// Content is loaded before Initialize. The text starts at (x, y) with direction UnitX and
        /// is then added to Jeu.TextesFlottants.
        /// </summary>
        public static bool cmd_text(string text, int x, int y)
        {
            TexteFlottant t = new TexteFlottant(text);
            t.LoadContent(Jeu.ContentLibrary);
            t.Initialize(new Microsoft.Xna.Framework.Vector2(x, y), Microsoft.Xna.Framework.Vector2.UnitX);
            Jeu.TextesFlottants.Add(t);
            return true;
        }

        /// <summary>
        /// The asset is loaded first. The image is then placed at (x, y) with direction -UnitX for
        /// the given duration and added to the level's AsNiveauPara.BackgroundImages.
        /// </summary>
        public static bool cmd_image(string asset, int x, int y, int duration)
        {
            BackgroundImage image = new BackgroundImage();
            image.LoadContent(Jeu.ContentLibrary, asset);
            image.Initialize(new Microsoft.Xna.Framework.Vector2(x, y), -Microsoft.Xna.Framework.Vector2.UnitX, duration);
            Jeu.Level.AsNiveauPara.BackgroundImages.Add(image);
            return true;
        }

        public static bool cmd_layers(System.Collections.Generic.IEnumerable<int> list)
        {
            // Only a NiveauReel has layer flags; any other level type raises
            // NullReferenceException here.
            NiveauReel level = Jeu.Level as NiveauReel;
            if (level == null)
                throw new System.NullReferenceException();
            // Every flag is cleared first, so the list names the complete set of active layers.
            // With four layers and the list {0, 2}, the flags become true, false, true, false. An
            // empty list turns every layer off, and a duplicate index has no extra effect.
            for (int j = 0; j < level.CoucheActive.Count; j++) level.CoucheActive[j] = false;
            foreach (int i in list) level.CoucheActive[i] = true;
            return true;
        }

        public static bool cmd_obscurite(bool a)
        {
            Jeu.Obscurite.Active = a;
            return true;
        }

        public static bool cmd_obscurite_init(bool a)
        {
            Jeu.Obscurite.Initialize(a);
            return true;
        }

        /// <summary>
        /// Both paths are built from the same name, so "intro" gives "Data/Levels/intro" and
        /// "Data/Scripts/intro". This call only sets ReloadLevel and loads nothing itself.
        /// </summary>
        public static bool cmd_change_level(string name)
        {
            Jeu.LevelPath = "Data/Levels/" + name;
            Jeu.ScriptPath = "Data/Scripts/" + name;
            Jeu.ReloadLevel = true;
            return true;
        }

        /// <summary>
        /// Works in three steps across calls. With no effect present, it creates a white
        /// EffectFondu with 2000 and true, then returns false. While the effect runs, it returns
        /// false. Once IsEnd is true, it clears Jeu.Effect and returns true. If a different effect
        /// already occupies Jeu.Effect, this call waits for that one to end instead of starting its
        /// own.
        /// </summary>
        public static bool cmd_effect_level_begin()
        {
            if (Jeu.Effect == null)
            {
                Glyph.EffectFondu e = new Glyph.EffectFondu(Microsoft.Xna.Framework.Color.White, 2000, true);
                e.Initialize();
                e.LoadContent(Jeu.ContentLibrary);
                Jeu.Effect = e;
            }
            else if (Jeu.Effect.IsEnd)
            {
                Jeu.Effect = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the same three-step cycle as cmd_effect_level_begin, differing only in passing
        /// false as the last EffectFondu argument.
        /// </summary>
        public static bool cmd_effect_level_end()
        {
            if (Jeu.Effect == null)
            {
                Glyph.EffectFondu e = new Glyph.EffectFondu(Microsoft.Xna.Framework.Color.White, 2000, false);
                e.Initialize();
                e.LoadContent(Jeu.ContentLibrary);
                Jeu.Effect = e;
            }
            else if (Jeu.Effect.IsEnd)
            {
                Jeu.Effect = null;
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A black variant of the same cycle, whose last EffectFondu argument is taken from b.
        /// </summary>
        public static bool cmd_effect_fondu_noir(bool b)
        {
            if (Jeu.Effect == null)
            {
                Glyph.EffectFondu e = new Glyph.EffectFondu(Microsoft.Xna.Framework.Color.Black, 2000, b);
                e.Initialize();
                e.LoadContent(Jeu.ContentLibrary);
                Jeu.Effect = e;
            }
            else if (Jeu.Effect.IsEnd)
            {
                Jeu.Effect = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// In editor launches the session state is left alone, yet the command still returns true.
        /// </summary>
        public static bool cmd_demo_end()
        {
            if (!Tools.LaunchArgs.Editor)
                SessionManager.State = SessionState.End;
            return true;
        }
        #endregion
    }
}
