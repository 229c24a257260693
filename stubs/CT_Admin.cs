// CT_Admin.exe 的替身（stand-in）：本升级程序所服务的主程序，升级后由 frm_Update 启动。
using System;
namespace CT_Admin
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine("CT_Admin 已启动");
        }
    }
}
