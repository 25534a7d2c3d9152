/*
 * Debug status channel that, on each update, reads the running game's AI and audio state into five
 * labelled texts: behaviour, pathfinding time, first route action, vision collision and next song.
 */
using System.Globalization;
using Glyph;
using Glyph.Tools;
using Microsoft.Xna.Framework;

namespace Papyrus.Tools
{
    public class AIStatusDisplayChannel : StatusDisplayChannel
    {
        public AIStatusDisplayChannel()
        {
            // Texts are anchored at the bottom.
            OriginBottom = true;
            Text["aicomportement"] = new StatusDisplayText("Comportement AI");
            Text["pathfinding"] = new StatusDisplayText("Pathfinding (ms)");
            Text["pathfindingaction"] = new StatusDisplayText("Pathfinding Action");
            Text["vision_ia"] = new StatusDisplayText("Collision vision AI : ");
            Text["music"] = new StatusDisplayText("Musique");
        }

        public override void UpdateValues(GameTime gameTime, Glyph.Game game)
        {
            // Works only with the Papyrus game; any other Glyph game throws.
            var papyrus = game as Papyrus;
            if (papyrus == null)
                throw new System.NullReferenceException();

            Text["aicomportement"].Text = papyrus.Jeu.AI.Comportement.ToString();
            // Invariant culture keeps the decimal separator the same on every machine.
            Text["pathfinding"].Text = papyrus.Jeu.AI.Pathfinder.TimerProcess.Elapsed.TotalMilliseconds.ToString(CultureInfo.InvariantCulture);
            // Shows the first step of the route, or None when the route is empty.
            Text["pathfindingaction"].Text =
                papyrus.Jeu.AI.Itineraire.Count != 0
                    ? papyrus.Jeu.AI.Itineraire[0].Action.ToString()
                    : AI.ActionAI.None.ToString();
            // Shows a 1-based index: IdNextSong 0 with 5 musics gives [1/5] followed by the name.
            // The text is empty when there is no next song.
            Text["music"].Text = AudioManager.NextSong != "" ? "[" + (AudioManager.IdNextSong + 1) + "/" + AudioManager.Musics.Count + "] " + AudioManager.NextSong : "";
            Text["vision_ia"].Text = "" + papyrus.Jeu.AI.Vision.Collision;
        }
    }
}
