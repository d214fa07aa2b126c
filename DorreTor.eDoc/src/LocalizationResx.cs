/*
 * Empty class with only a default constructor, holding no state.
 */
using System.Resources;
using Application = System.Windows.Forms.Application;

namespace DorreTor.eDoc
{
    public class LocalizationResx
    {
        public LocalizationResx()
        {
        }
    }
}
