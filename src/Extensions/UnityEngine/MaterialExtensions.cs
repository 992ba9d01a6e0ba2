/*
 * Shifts or overwrites the texture offset of a material, on both axes or on one axis while the
 * other is kept, with the texture named by shader property id or by string. Each method reads the
 * current offset with GetTextureOffset, builds a new Vector2 and writes it back with
 * SetTextureOffset. The shift methods add to whatever offset is already stored, so repeated calls
 * accumulate. The modulus overloads keep the x offset wrapped, which suits steady scrolling.
 */
using UnityEngine;



namespace Extensions.UnityEngine
{
    public static class MaterialExtensions
    {
        /// <summary>
        /// Adds offset to the stored offset on both axes.
        /// </summary>
        public static void OffsetTexture ( this Material material, int textureIdentifier, Vector2 offset )
        {
            material.SetTextureOffset(textureIdentifier, material.GetTextureOffset(textureIdentifier) + offset);
        }

        public static void OffsetTexture ( this Material material, string textureName, Vector2 offset )
        {
            material.SetTextureOffset(textureName, material.GetTextureOffset(textureName) + offset);
        }

        /// <summary>
        /// Vector2.right times xOffset is (xOffset, 0), so only x moves and y is left as stored.
        /// </summary>
        public static void OffsetTextureX ( this Material material, int textureIdentifier, float xOffset )
        {
            material.SetTextureOffset(textureIdentifier, material.GetTextureOffset(textureIdentifier) + Vector2.right * xOffset);
        }

        /// <summary>
        /// Wrapping keeps x from growing without bound across many calls.
        /// </summary>
        public static void OffsetTextureX ( this Material material, int textureIdentifier, float xOffset, float modulus )
        {
            Vector2 currentOffset = material.GetTextureOffset(textureIdentifier);
            // In C# the remainder keeps the dividend's sign, so this gives a value between
            // -modulus and modulus.
            float newOffset = (currentOffset.x + xOffset) % modulus;
            // A negative remainder is moved up by one modulus, giving a value from zero up to
            // modulus when modulus is positive. For example, with modulus 1, stored x 0.1 and
            // xOffset -0.3, the sum is -0.2, the remainder is -0.2 and the result is 0.8. With
            // stored x 0.9 and xOffset 0.3, the sum is 1.2 and the result is 0.2.
            newOffset = newOffset < 0 ? newOffset + modulus : newOffset;

            material.SetTextureOffset(textureIdentifier, new Vector2(newOffset, currentOffset.y));
        }

        public static void OffsetTextureX ( this Material material, string textureName, float xOffset )
        {
            material.SetTextureOffset(textureName, material.GetTextureOffset(textureName) + Vector2.right * xOffset);
        }

        /// <summary>
        /// Same wrapping as the id overload, with the texture looked up by name instead.
        /// </summary>
        public static void OffsetTextureX ( this Material material, string textureName, float xOffset, float modulus )
        {
            Vector2 currentOffset = material.GetTextureOffset(textureName);
            float newOffset = (currentOffset.x + xOffset) % modulus;
            newOffset = newOffset < 0 ? newOffset + modulus : newOffset;

            material.SetTextureOffset(textureName, new Vector2(newOffset, currentOffset.y));
        }

        public static void OffsetTextureY ( this Material material, int textureIdentifier, float yOffset )
        {
            // Vector2.up times yOffset is (0, yOffset), so only y moves.
            material.SetTextureOffset(textureIdentifier, material.GetTextureOffset(textureIdentifier) + Vector2.up * yOffset);
        }

        public static void OffsetTextureY ( this Material material, string textureName, float yOffset )
        {
            material.SetTextureOffset(textureName, material.GetTextureOffset(textureName) + Vector2.up * yOffset);
        }

        /// <summary>
        /// Replaces x outright instead of adding to it; y is reread so it stays unchanged.
        /// </summary>
        public static void SetTextureOffsetX ( this Material material, int textureIdentifier, float xOffset )
        {
            material.SetTextureOffset(textureIdentifier, new Vector2(xOffset, material.GetTextureOffset(textureIdentifier).y));
        }
        
        public static void SetTextureOffsetX ( this Material material, string textureName, float xOffset )
        {
            material.SetTextureOffset(textureName, new Vector2(xOffset, material.GetTextureOffset(textureName).y));
        }

        /// <summary>
        /// Replaces y outright; x is reread so it stays unchanged.
        /// </summary>
        public static void SetTextureOffsetY ( this Material material, int textureIdentifier, float yOffset )
        {
            material.SetTextureOffset(textureIdentifier, new Vector2(material.GetTextureOffset(textureIdentifier).x, yOffset));
        }

        public static void SetTextureOffsetY ( this Material material, string textureName, float yOffset )
        {
            material.SetTextureOffset(textureName, new Vector2(material.GetTextureOffset(textureName).x, yOffset));
        }
    }
}
