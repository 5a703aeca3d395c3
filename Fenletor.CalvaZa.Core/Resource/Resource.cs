/*
 * Abstract base for slide resources, holding slide id, text, weight, text formatting flags, shape
 * type and a synchronized flag as settable properties.
 */
namespace Fenletor.CalvaZa.Core.Resource
{
    public abstract class Resource
    {
        public int SlideId { get; set; }

        public string Text { get; set; }

        public int Weight { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalic { get; set; }

        public bool IsUnderlined { get; set; }

        public bool IsQuoted { get; set; }

        public ShapeType ShapeType { get; set; }

        public bool Synchronized { get; set; }
    }
}
