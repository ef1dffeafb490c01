namespace BelteTor
{
    public struct HidKeyParameter
    {
        public bool IsKeyDown;
        public int Value;
        public int KeyId;

        public HidKeyParameter(int keyId, bool isKeyDown, int value)
        {
            this.KeyId = keyId;
            this.IsKeyDown = isKeyDown;
            this.Value = value;
        }
    }
}
