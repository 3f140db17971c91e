/*
 * Draws a dialog over the whole viewport: an optional stretched background, a title, and a
 * description word-wrapped to fit between DescriptionPadding.X and rightPadding from the right
 * edge. Each string is drawn twice, first in black 2 pixels right and 3 up, then in its own color
 * on top, which gives a drop shadow. OnDraw only issues SpriteBatch draw calls, so the caller must
 * have called Begin on the batch first.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrairieDogMassacre
{
    class DialogScreen
    {
        string title;
        string description;
        Texture2D background;
        SpriteFont descriptionFont;
        SpriteFont titleFont;

        public Color TitleColor = Color.White;
        public Color DescriptionColor = Color.White;
        public Vector2 TitlePadding;
        public Vector2 DescriptionPadding;
        public int rightPadding;
        public bool drawBGimage = true;

        string wrappedDescription;
        /// <summary>
        /// Width that wrappedDescription was wrapped for; -1 marks that no wrapping has happened
        /// yet.
        /// </summary>
        float wrappedWidth = -1;

        public DialogScreen(string title, string description, Texture2D background, SpriteFont descriptionFont, SpriteFont titleFont)
        {
            this.title = title;
            this.description = description;
            this.background = background;
            this.descriptionFont = descriptionFont;
            this.titleFont = titleFont;
        }

        public void OnDraw(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, GameTime gameTime)
        {
            Viewport viewport = graphicsDevice.Viewport;

            if (drawBGimage)
                spriteBatch.Draw(background, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);

            spriteBatch.DrawString(titleFont, title, new Vector2(TitlePadding.X + 2, TitlePadding.Y - 3), Color.Black);
            spriteBatch.DrawString(titleFont, title, TitlePadding, TitleColor);

            // For example, an 800-pixel viewport with rightPadding 40 and DescriptionPadding.X 60
            // gives 700. The text is rewrapped only when this value changes, such as after a
            // resize, so unchanged frames reuse the cached string.
            float width = viewport.Width - rightPadding - DescriptionPadding.X;
            if (width != wrappedWidth)
            {
                wrappedDescription = WrapText(descriptionFont, description, width);
                wrappedWidth = width;
            }

            spriteBatch.DrawString(descriptionFont, wrappedDescription, new Vector2(DescriptionPadding.X + 2, DescriptionPadding.Y - 3), Color.Black);
            spriteBatch.DrawString(descriptionFont, wrappedDescription, DescriptionPadding, DescriptionColor);
        }

        //Breaks each of the text's own lines at word boundaries so that none is wider than width
        internal static string WrapText(SpriteFont font, string text, float width)
        {
            StringBuilder wrapped = new StringBuilder();
            // Splitting on '\n' keeps the text's own line breaks; each piece is wrapped separately
            // and rejoined with '\n'.
            string[] lines = text.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    wrapped.Append('\n');

                string line = "";
                foreach (string word in lines[i].Split(' '))
                {
                    // A word moves to a new line only when the current line already holds text. A
                    // single word wider than width therefore stays whole on its own line. For
                    // example, if "one two" measures wider than width, "one" is written out and
                    // "two" starts the next line.
                    if (line.Length > 0 && font.MeasureString(line + " " + word).X > width)
                    {
                        wrapped.Append(line).Append('\n');
                        line = word;
                    }
                    else if (line.Length > 0)
                        line += " " + word;
                    else
                        line = word;
                }
                // Writes the last, unfinished line, which is empty when the input line was empty.
                wrapped.Append(line);
            }

            return wrapped.ToString();
        }
    }
}
