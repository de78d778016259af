using System;
using Utils;
using System.Runtime.InteropServices;
using Project1;


namespace Project1
{



    public class Filtru
    {

        /// <summary>
        /// Unmanaged memory holding the filter interface handle, read as a 32-bit value for each
        /// call.
        /// </summary>
        private IntPtr interface_handle;
        public Filtru()
        {
            this.interface_handle = IntPtr.Zero;
        }

        /// <summary>
        /// Unbinds the filter interface and then deletes it; the first failing step decides which
        /// error code is returned.
        /// </summary>
        public int inchide()
        {
        
         int retValuetod;
          int retValuetod2;
      
         retValuetod = (int)Module1.PfUnBindInterface(Marshal.ReadInt32(interface_handle));
        if (retValuetod != 0)
             return (int)Utils.Utils.ErrorCodes.ERROR_UNBIND_INTERFACE;

        retValuetod2 = (int)Module1.PfDeleteInterface(Marshal.ReadInt32(interface_handle));
        if (retValuetod2 != 0)
            return (int)Utils.Utils.ErrorCodes.ERROR_DELETE_INTERFACE;

         return (int)Utils.Utils.ErrorCodes.ERROR_NOERROR;
        }

        /// <summary>
        /// Frees the handle memory only if it was allocated.
        /// </summary>
        protected void finalize()
        {


            if (this.interface_handle != IntPtr.Zero)
                Marshal.FreeHGlobal(this.interface_handle);
        }
    }
}
