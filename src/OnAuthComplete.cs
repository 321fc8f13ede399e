namespace Clicker {
    public delegate void OnAuthComplete(bool success);
}
