// Client behaviour of the MultiSelectDropDown: the box opens and closes its list of checkboxes, a
// click outside the open control closes it, and with AutoPostBack a changed selection posts back.
var MultiSelectOpen = null;

function MultiSelectState(id) {
    var boxes = document.getElementById(id + '_List').getElementsByTagName('input'), state = '';
    for (var i = 0; i < boxes.length; i++)
        state += boxes[i].checked ? '1' : '0';
    return state;
}

function MultiSelectShowTexts(id) {
    var boxes = document.getElementById(id + '_List').getElementsByTagName('input'), texts = [];
    for (var i = 0; i < boxes.length; i++)
        if (boxes[i].checked)
            texts.push(boxes[i].parentNode.textContent.trim());
    document.getElementById(id + '_Box').textContent = texts.join(', ');
}

function MultiSelectClose() {
    var open = MultiSelectOpen;
    if (open == null)
        return;
    MultiSelectOpen = null;
    document.getElementById(open.id + '_List').style.display = 'none';
    if (open.postBackId && MultiSelectState(open.id) != open.state)
        __doPostBack(open.postBackId, '');
}

function MultiSelectToggle(id, postBackId) {
    var wasOpen = MultiSelectOpen != null && MultiSelectOpen.id == id;
    MultiSelectClose();
    if (wasOpen)
        return;
    document.getElementById(id + '_List').style.display = 'block';
    MultiSelectOpen = { id: id, postBackId: postBackId, state: MultiSelectState(id) };
}

document.addEventListener('click', function (e) {
    if (MultiSelectOpen != null && !document.getElementById(MultiSelectOpen.id).contains(e.target))
        MultiSelectClose();
});
