namespace CommonFunc
{
    /// <summary>
    /// 当前登录用户. The caller sets these after its login; the services write them into the
    /// records they insert.
    /// </summary>
    public static class LoginUser
    {
        public static string UserId { get; set; }
        public static string UserName { get; set; }
        public static string UserCode { get; set; }
        public static string TeamCode { get; set; }
        public static string ShiftCode { get; set; }
        public static string WorkDate { get; set; }
        public static string CurrDeviceIP { get; set; }
        public static string Version { get; set; }
        public static string Start_Time { get; set; }
        public static string End_Time { get; set; }
    }
}
