/*
 * Declares a class holding nothing but an empty constructor.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace duckinator.Screen_Manager
{
    class NonStandardInput
    {
        public NonStandardInput()
        {

        }
    }
}
