// The Standard layout: its page frame is in base.css, so it adds no CSS of its own.
public void EmitCss()
{
}
