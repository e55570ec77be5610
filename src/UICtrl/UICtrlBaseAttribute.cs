/*
 * Attribute that carries one GameStatus, set through the constructor or the property. The
 * parameterless constructor leaves it at the enum's default value.
 */
using System;
namespace E
{
    public class UICtrlBaseAttribute : Attribute
    {
        private GameStatus _ctrlBaseAttributeType;

        public UICtrlBaseAttribute(GameStatus gameStatus)
        {
            this._ctrlBaseAttributeType = gameStatus;
        }

        public UICtrlBaseAttribute()
        {
           
        }

        public GameStatus CtrlBaseAttributeType
        {
            get { return this._ctrlBaseAttributeType; }
            set { this._ctrlBaseAttributeType = value; }
        }

    }
}
