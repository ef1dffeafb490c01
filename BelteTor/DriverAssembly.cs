namespace BelteTor
{
    public static class DriverAssembly
    {
        static string s_assemblyName;
        public static string AssemblyName
        {
            get 
            {
                return s_assemblyName;
            }
            set 
            {
                s_assemblyName = value;
            }
        }

        static string s_assemblyPack;
        public static string AssemblyPack
        {
            get 
            {
                return s_assemblyPack;
            }
            set 
            {
                s_assemblyPack = value;
            }
        }

    }
}
