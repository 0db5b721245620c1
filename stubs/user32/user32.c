/* Replacement for the few user32 calls of EditableListView, which Mono does not have.
   Loaded through the dllmap in the program's App.config. The list view is drawn by
   Mono's own Windows Forms, so caret calls and messages succeed without doing anything,
   and the scroll bar is reported as never scrolled, with a page as wide as its range. */

typedef struct {
    unsigned int cbSize;
    unsigned int fMask;
    int nMin;
    int nMax;
    unsigned int nPage;
    int nPos;
    int nTrackPos;
} SCROLLINFO;

int HideCaret(void *hwnd) { return 1; }
int ShowCaret(void *hwnd) { return 1; }
int CreateCaret(void *hwnd, void *bitmap, int width, int height) { return 1; }
int SendMessage(void *hwnd, unsigned int msg, unsigned int wparam, unsigned int lparam) { return 1; }

int GetScrollInfo(void *hwnd, int bar, SCROLLINFO *info)
{
    info->nMin = 0;
    info->nMax = 1 << 20;
    info->nPage = 1 << 20;
    info->nPos = 0;
    info->nTrackPos = 0;
    return 1;
}
