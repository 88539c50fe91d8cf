/// <summary>
/// The app's short notices ("Please check your internet connection", server replies ...). On the
/// device they are Android toasts; ToastMessage shows them.
/// </summary>
public static class AndroidToast
{
    public static void ShowToastNotification(string msg)
    {
        ToastMessage.Instance.Show(msg);
    }
}
