/*
 * Extensions appended to base paths when loading level and script files.
 */
namespace Papyrus
{
    public static class FileExtention
    {
        public const string Level = ".lvl";
        public const string Script = ".script";
    }
}
