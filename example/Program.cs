using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        host.Start();
        host.Run(Console.In);
    }
}
