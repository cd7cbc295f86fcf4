/*
 * Builds one flat water quad and draws it with a custom effect. The constructor stores the device
 * and fills a write-only vertex buffer with two triangles. DrawWater then feeds the caller's
 * matrices, reflection, refraction and bump textures, camera position and time into the effect's
 * Water technique, and draws the buffer once per pass.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace duckinator
{
    class Water
    {
        VertexBuffer waterVertexBuffer;
        VertexDeclaration waterVertexDeclaration;
        GraphicsDevice device;

        public Water(GraphicsDevice Device)
        {
            this.device = Device;
            SetUpWaterVertices();
            waterVertexDeclaration = new VertexDeclaration(VertexPositionTexture.VertexDeclaration.GetVertexElements());
        }

        ~Water()
        {

        }

        protected void SetUpWaterVertices()
        {
            // Two triangles cover X and Z from -500 to 500 at height -0.5, with texture
            // coordinates spanning 0 to 1 across the quad.
            VertexPositionTexture[] waterVertices = new VertexPositionTexture[6];

            waterVertices[0] = new VertexPositionTexture(
                new Vector3(500, -.5f, -500), new Vector2(0, 1));
            // The array slot, not the order of assignment, sets each triangle's vertex order,
            // which decides the side that culling keeps.
            waterVertices[2] = new VertexPositionTexture(
                new Vector3(-500, -.5f, 500), new Vector2(1, 0));
            waterVertices[1] = new VertexPositionTexture(
                new Vector3(500, -.5f, 500), new Vector2(0, 0));

            waterVertices[3] = new VertexPositionTexture(
                new Vector3(500, -.5f, -500), new Vector2(0, 1));
            waterVertices[5] = new VertexPositionTexture(
                new Vector3(-500, -.5f, -500), new Vector2(1, 1));
            waterVertices[4] = new VertexPositionTexture(
                new Vector3(-500, -.5f, 500), new Vector2(1, 0));


            waterVertexBuffer = new VertexBuffer(device, waterVertices[0].GetType(), waterVertices.Length, BufferUsage.WriteOnly);
            waterVertexBuffer.SetData(waterVertices);
        }

        public void DrawWater(float time, Effect effect,
             Matrix viewMatrix, Matrix rereflectionViewMatrix, Matrix projectionMatrix, Texture2D reflectionMap,
             Texture2D refractionMap, Matrix reflectionViewMatrix, Vector3 campos, Texture2D waterBumpMap)
        {
            // The effect must provide a technique named Water and every parameter named below,
            // since each is looked up by name.
            effect.CurrentTechnique = effect.Techniques["Water"];

            Matrix worldMatrix = Matrix.Identity;
            effect.Parameters["xWorld"].SetValue(worldMatrix);
            effect.Parameters["xView"].SetValue(viewMatrix);
            effect.Parameters["xReflectionView"].SetValue(reflectionViewMatrix);
            effect.Parameters["xProjection"].SetValue(projectionMatrix);
            effect.Parameters["xReflectionMap"].SetValue(reflectionMap);
            effect.Parameters["xRefractionMap"].SetValue(refractionMap);
            effect.Parameters["xWaterBumpMap"].SetValue(waterBumpMap);

            // Only the time, matrices, camera position and textures come from the caller; the
            // wave, light and wind settings are fixed here.
            effect.Parameters["xWaveLength"].SetValue(0.3f);
            effect.Parameters["xWaveHeight"].SetValue(0.1f);

            effect.Parameters["xCamPos"].SetValue(campos);
            effect.Parameters["xLightDirection"].SetValue(new Vector3(5, 10, 10));
            effect.Parameters["xAmbient"].SetValue(100);
            effect.Parameters["xEnableLighting"].SetValue(true);

            effect.Parameters["xTime"].SetValue(time);
            effect.Parameters["xWindForce"].SetValue(0.01f);
            Vector3 windDirection = new Vector3(1, 0, 1);
            effect.Parameters["xWindDirection"].SetValue(windDirection);

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                device.SetVertexBuffer(waterVertexBuffer);
                int noVertices = waterVertexBuffer.VertexCount;
                // With six vertices, this draws 6 / 3 = 2 triangles per pass.
                device.DrawPrimitives(PrimitiveType.TriangleList, 0, noVertices / 3);
            }
        }
    }
}
