namespace Lanvoza.Web.Controls
{
    using System;

    /// <summary>
    /// Thrown when a templated control finds no skin at its skin path.
    /// </summary>
    [Serializable]
    public class SkinNotFoundException : Exception
    {
        public SkinNotFoundException()
        {
        }

        public SkinNotFoundException(string skinPath)
            : base("Skin not found: " + skinPath)
        {
            this.SkinPath = skinPath;
        }

        public string SkinPath { get; private set; }
    }
}
