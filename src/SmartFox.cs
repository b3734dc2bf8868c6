using SmartFoxClientAPI;

public static class SmartFox
{
	public static SmartFoxClient Connection;
}// class SmartFox
